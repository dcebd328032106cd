/*
 * Checks the table-backed records: saving, reading back after EngineHost.Reset, listing, deleting,
 * IDs given to new score rows and defaults for a missing row. Reset with the same DataPath clears
 * what is held in memory, so reads after it come from the saved data.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RecordTests : TestWorld
{
    [Fact]
    public void RecordIsSavedReadBackListedAndDeleted()
    {
        // Add takes ID, name, level and target value, as the read-back below shows.
        cAwardsEntity.Add(5, "KingOfFlip", 3, 400);
        cAwardsEntity.Add(7, "SultanOfAir", 1, 50);

        EngineHost.Reset(DataPath);
        cAwardsEntity read = cAwardsEntity.GetEntityByID(5);
        Assert.Equal("KingOfFlip", read.AwardName);
        // Integer fields come back as long.
        Assert.Equal(3L, read.AwardLevel);
        Assert.Equal(400L, read.TargetValue);
        Assert.Equal(2, cBaseEntity.GetAll<cAwardsEntity>().Count);

        read.Delete();
        Assert.Null(cAwardsEntity.GetEntityByID(5));
        Assert.Single(cBaseEntity.GetAll<cAwardsEntity>());

        new cRatioEntity { ID = 1, Ratio = 0.75f }.Save();
        // The ID constructor loads the saved row.
        Assert.Equal(0.75f, new cRatioEntity(1).Ratio);
    }

    /// <summary>A table with a float field.</summary>
    [DBTable("TestRatio")]
    public class cRatioEntity : cBaseEntity
    {
        [IDField]
        [DBField("ID", 0)]
        public int ID;

        [DBField("Ratio", 0f)]
        public float Ratio;

        public cRatioEntity() { }
        public cRatioEntity(int _ID) : base(_ID) { }
    }

    [Fact]
    public void NewBestScoreRowTakesTheHighestIDPlusOne()
    {
        // Five rows for cars 1–5 on ground 1 must end up with IDs 1 to 5.
        for (int car = 1; car <= 5; car++) cCarGroundScoreEntity.Add(car, 1);

        EngineHost.Reset(DataPath);
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, cCarGroundScoreEntity.GetAll().Select(e => e.ID).OrderBy(id => id));
    }

    [Fact]
    public void MissingRecordKeepsTheDefaults()
    {
        Assert.Null(cAwardsEntity.GetEntityByID(9));
        cSettingEntity setting = new cSettingEntity(1);
        // Asking for missing ID 1 leaves ID at 0 and every other field at its default.
        Assert.Equal(0, setting.ID);
        Assert.True(setting.MusicEnabled);
        Assert.Equal("en", setting.LanguageCode);
        Assert.Equal(1D, setting.MeterMultiply);
    }
}
