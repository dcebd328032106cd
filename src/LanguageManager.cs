/*
 * Keeps the game's on-screen text as an in-memory table in which each entry pairs a lookup code
 * with a Turkish and an English value, and returns the value for the active language when asked.
 * InitializeLanguages must run first: it builds the table through LoadWords and copies the saved
 * language code into a static cache, and GetWordValue reads both. SelectLanguage saves a new code,
 * updates that cache and then asks each active cBaseLanguageRefresher in the scene to redraw, so
 * text already on screen follows the change. All state is static and shared by every caller.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager
{
	/// <summary>
	/// Filled only by LoadWords and searched front to back by GetWordValue. It stays null until
	/// InitializeLanguages runs, so any lookup before then throws. Entries keep their source order,
	/// and that order decides which of two entries with the same code is returned.
	/// </summary>
	public static List<cLanguageWordEntity> WordList;
	
	/// <summary>
	/// Cached copy of the saved language code, read on every lookup. It starts null, and
	/// GetWordValue calls Equals on it, so a lookup before InitializeLanguages or SelectLanguage
	/// throws a NullReferenceException. Only "tr" and "en" select a column; any other value makes
	/// every lookup end in the Turkish not-found text.
	/// </summary>
	static string ActiveLanguageCode = null;
	
	/// <summary>
	/// Can be called more than once, because a new list replaces the old one before loading and
	/// entries are not doubled. The cache is set after loading, from whatever code the settings
	/// object holds at that moment.
	/// </summary>
	public static void InitializeLanguages()
	{
		WordList = new List<cLanguageWordEntity>();

		LoadWords();

		ActiveLanguageCode = GameGraph.Setting.LanguageCode;
	}
	
	/// <summary>
	/// Appends every entry, with arguments in the order code, Turkish, English. Called alone after
	/// InitializeLanguages, it appends a second copy of the whole table, and lookups still return
	/// the first copy. A code added twice, as "AirTime" and "Back" are, only ever yields its
	/// earlier entry.
	/// </summary>
	public static void LoadWords()
	{
        // Car & Ground Words
		WordList.Add(new cLanguageWordEntity("Jeep","Jip","Jeep"));
		WordList.Add(new cLanguageWordEntity("Jeep2","Jip2","Jeep2"));
		WordList.Add(new cLanguageWordEntity("RacingCar1","Yaris Arabasi","Racing Car"));
		
		WordList.Add(new cLanguageWordEntity("Tank1","Tank","Tank"));
		WordList.Add(new cLanguageWordEntity("Payton","Payton","Payton"));
		WordList.Add(new cLanguageWordEntity("GhostMotor","Alev Motoru","Flame Motor"));
		
		// Stage names, written in capitals in both languages.
		WordList.Add(new cLanguageWordEntity("Land","KIRSAL","COUNTRYSIDE"));
		WordList.Add(new cLanguageWordEntity("Road","OTOBAN","HIGHWAY"));
		
		
		// Menu and navigation labels. Codes are matched exactly and case-sensitively, so callers
		// must use these spellings.
		WordList.Add(new cLanguageWordEntity("SelectCar","Arac Sec","Select Car"));
		WordList.Add(new cLanguageWordEntity("SelectStage","Asama Sec","Select Stage"));
		
		WordList.Add(new cLanguageWordEntity("UpgradeCar","Arac Yukselt","Upgrade Car"));
		WordList.Add(new cLanguageWordEntity("BuyCarSkill","Yetenekler","Skills"));
		WordList.Add(new cLanguageWordEntity("Next","Sonraki","Next"));
		WordList.Add(new cLanguageWordEntity("Back","Onceki","Back"));
		
		// Codes ending in Header and Text come in pairs that share a stem: one value for a
		// dialog's title and one for its body.
		WordList.Add(new cLanguageWordEntity("FacebookAwardsHeader","Hediyleri Kaptin","You grab gifts"));
		WordList.Add(new cLanguageWordEntity("FacebookAwardsText","Hediyleri Kaptin, Gule gule kullan :)","You grab gifts, enjoy it :)"));
		
		WordList.Add(new cLanguageWordEntity("Locked","Kilitli","Locked"));
		
		
		WordList.Add(new cLanguageWordEntity("DoYouWantToExitHeader","Cikmak istiyor musunuz?","Do you want to exit?"));
		WordList.Add(new cLanguageWordEntity("DoYouWantToExitText","Cikmak istediginize emin misiniz?","Are you sure? do you want to exit?"));
		
		WordList.Add(new cLanguageWordEntity("InGameDoYouWantToExitHeader","Cikmak istiyor musunuz?","Do you want to exit?"));
		// A \n inside a value is a real line break in the returned text. Here only the Turkish
		// side has one, so the two languages wrap differently.
		WordList.Add(new cLanguageWordEntity("InGameDoYouWantToExitText","Simdiye kadar toplamis oldugunuz altinlar silinmeyecek.\nCikmak istediginize emin misiniz?","Your picked gold won't be delete. Are you sure? do you want to exit?"));
		
		WordList.Add(new cLanguageWordEntity("InGameDoYouWantToRestartHeader","Yeniden baslamak istiyor musunuz?","Do you want to Restart?"));
		WordList.Add(new cLanguageWordEntity("InGameDoYouWantToRestartText","Simdiye kadar toplamis oldugunuz altinlar silinmeyecek.\nYeniden baslamak istediginize emin misiniz?","Your picked gold won't be delete. Are you sure? do you want to Restart?"));
		
		WordList.Add(new cLanguageWordEntity("Yes","Evet","Yes"));
		WordList.Add(new cLanguageWordEntity("No","Hayir","No"));
		
		WordList.Add(new cLanguageWordEntity("Close","Kapat","Close"));

        // Ingame
		WordList.Add(new cLanguageWordEntity("Paused","Durdur","Paused"));
		WordList.Add(new cLanguageWordEntity("Continue","Devam et","Continue"));
		WordList.Add(new cLanguageWordEntity("Exit","cik","exit"));
		WordList.Add(new cLanguageWordEntity("Restart","Yeniden Basla","Restart"));
		WordList.Add(new cLanguageWordEntity("Start","Basla","Start"));
		
		WordList.Add(new cLanguageWordEntity("NeedMoney","Gereken Para","Need Money"));
		WordList.Add(new cLanguageWordEntity("BestScore","En iyi","Best Score"));
		WordList.Add(new cLanguageWordEntity("Best","En iyi","Best"));
		WordList.Add(new cLanguageWordEntity("BestCarScore","Aracin en iyisi","Best Car Score"));
		WordList.Add(new cLanguageWordEntity("DriverDown","Surucu Oldu","Driver Down"));
		WordList.Add(new cLanguageWordEntity("OutOfFuel","Yakit Tukendi","Out Of Fuel"));
		WordList.Add(new cLanguageWordEntity("Distance","Mesafe","Distance"));
		WordList.Add(new cLanguageWordEntity("Coins","Altin","Coins"));
		WordList.Add(new cLanguageWordEntity("AirTime","Havada Ucma","Air Time"));
		WordList.Add(new cLanguageWordEntity("BackFlip","Geri Takla","Back Flip"));
		WordList.Add(new cLanguageWordEntity("Flip","Takla","Flip"));
		WordList.Add(new cLanguageWordEntity("NeckFliped","Boyun Kirildi","Neck Fliped"));
		
		// Same code as the earlier "AirTime" entry. GetWordValue stops at the first match, so
		// these values are never returned.
		WordList.Add(new cLanguageWordEntity("AirTime","Havada Ucus","Air Time"));
		WordList.Add(new cLanguageWordEntity("BigAirTime","Harikasin","Big Air Time"));
		WordList.Add(new cLanguageWordEntity("IncredibleAirTime","Ucuyosun Dostum","Insanity Air Time"));
		
		
		WordList.Add(new cLanguageWordEntity("UnlockCarErrorMessageHeader1","Bu araci acamazsiniz!","You cant unlock this car!"));
		WordList.Add(new cLanguageWordEntity("UnlockCarErrorMessage1","Bu araci acamazsiniz! Cunku yeterli paraniz yok!","You cant unlock this car, Because You havent enough money!"));
		
		WordList.Add(new cLanguageWordEntity("UnlockCarMessageHeader1","Arac kilidini ac!","Unlock car!"));
		// Values that end in a label and a space, such as "Car price : ", are returned as they
		// are. A figure appended afterwards reads, for a price of 500, as "Car price : 500".
		WordList.Add(new cLanguageWordEntity("UnlockCarMessage1","Bu aracin kilidini acmak istediginize emin misiniz? \nArac fiyati : ","Are you sure, do you want to unlock this car? \nCar price : "));

        WordList.Add(new cLanguageWordEntity("CantGoNextCarLockedErrorMessageHeader1", "Arac kilitli!", "Car is locked!"));
        WordList.Add(new cLanguageWordEntity("CantGoNextCarLockedErrorMessage1", "Sonraki adima gecemezsiniz, cunku Arac kilitli!", "You can't go next step, Because car is locked!"));

        WordList.Add(new cLanguageWordEntity("UnlockGroundErrorMessageHeader1", "Bu asamayi acamazsiniz!", "You cant unlock this stage!"));
        WordList.Add(new cLanguageWordEntity("UnlockGroundErrorMessage1", "Bu asamayi acamazsiniz! Cunku yeterli paraniz yok!", "You cant unlock this stage, Because You havent enough money!"));

        WordList.Add(new cLanguageWordEntity("UnlockGroundMessageHeader1", "Asama kilidini ac!", "Unlock stage!"));
        WordList.Add(new cLanguageWordEntity("UnlockGroundMessage1", "Bu asamanin kilidini acmak istediginize emin misiniz? \nAsama fiyati : ", "Are you sure, do you want to unlock this stage? \nstage price : "));

        WordList.Add(new cLanguageWordEntity("CantGoNextGroundLockedErrorMessageHeader1", "Asama kilitli!", "Stage is locked!"));
        WordList.Add(new cLanguageWordEntity("CantGoNextGroundLockedErrorMessage1", "Sonraki adima gecemezsiniz, cunku Asama kilitli!", "You can't go next step, Because stage is locked!"));

        // Powers
		WordList.Add(new cLanguageWordEntity("Level","Seviye","Level"));
		WordList.Add(new cLanguageWordEntity("MotorSpeed","Motor Hizi","Motor Speed"));
		WordList.Add(new cLanguageWordEntity("MotorTorque","Cekis Gucu","Motor Torque"));
		WordList.Add(new cLanguageWordEntity("Suspansition","Suspansiyon","Suspansition"));
		WordList.Add(new cLanguageWordEntity("FrontDrive","Onden Cekis","Front Drive"));
		WordList.Add(new cLanguageWordEntity("Wheels","Lastikler","Wheels"));
		WordList.Add(new cLanguageWordEntity("Aerodynamic","Ayrodinamik","Aerodynamic"));
		WordList.Add(new cLanguageWordEntity("AirRotate","Havada Donus","Air Rotation"));
		WordList.Add(new cLanguageWordEntity("FuelTank","Yakit Deposu","Fuel Tank"));
		
		WordList.Add(new cLanguageWordEntity("ReplacementFuel","Yedek Yakit","Replacement Fuel"));
		WordList.Add(new cLanguageWordEntity("ReplacementFuelHeader","Yedek Yakit","Replacement Fuel"));
		// Purchasable item dialogs follow the same pattern: a name, a header, and a body that ends
		// with a price label.
		WordList.Add(new cLanguageWordEntity("ReplacementFuelText","Yedek Yakit \nFiyat : ","Replacement Fuel.\nPrice : "));
		
		WordList.Add(new cLanguageWordEntity("FreeGhostDriver","Alev Modu","Fire Mod"));
		WordList.Add(new cLanguageWordEntity("FreeGhostDriverHeader","Alev Modu","Fire Mod"));
		WordList.Add(new cLanguageWordEntity("FreeGhostDriverText","Alev Moda Gecme Hakki \nFiyat : ","Fire Mod.\nPrice : "));
		
		WordList.Add(new cLanguageWordEntity("Rocket","Hiz Roket","Speed Rocket"));
		WordList.Add(new cLanguageWordEntity("RocketHeader","Hiz Roket","Speed Rocket"));
		WordList.Add(new cLanguageWordEntity("RocketText","Hiz Roket \nFiyat : ","Speed Rocket.\nPrice : "));
		
		WordList.Add(new cLanguageWordEntity("ThornyWheel","Dikenli Lastik","Studded Tires"));
		WordList.Add(new cLanguageWordEntity("ThornyWheelHeader","Dikenli Lastik","Studded Tires"));
		WordList.Add(new cLanguageWordEntity("ThornyWheelText","Dikenli Lastik \nFiyat : ","Studded Tires.\nPrice : "));
		
		WordList.Add(new cLanguageWordEntity("LowFuel","Yakit tukeniyor","Low Fuel"));
		WordList.Add(new cLanguageWordEntity("NewRecord","Yeni Rekor","New Record"));
		
		WordList.Add(new cLanguageWordEntity("UpgradeMotorHeader","Motor Yukselt","Upgrade Speed Motor"));
		// In these upgrade bodies only the Turkish side carries a full description. The English
		// side is just the title followed by the price label.
		WordList.Add(new cLanguageWordEntity("UpgradeMotorText","Gelistirilmis motor parcalari hizi arttirir. Daha yuksek hiz tirmanmana yardim eder ve daha fazla bonus icin daha uzun sicramalar yapmani saglar.\nFiyat : ","Upgrade Speed Motor.\nPrice : "));
		
		WordList.Add(new cLanguageWordEntity("UpgradeMotorTorqueHeader","Cekis Gucu Yukselt","Upgrade Motor Torque"));
		WordList.Add(new cLanguageWordEntity("UpgradeMotorTorqueText","Gelistirilmis arac parcalari Cekis gucunu arttirir.  Daha yuksek Cekis gucu tirmanmana yardim eder ve daha fazla bonus icin daha uzun sicramalar yapmani saglar.\nFiyat : ","Upgrade Motor Torque.\nPrice : "));
		
		WordList.Add(new cLanguageWordEntity("UpgradeSuspansitionHeader","Suspansiyon Yukselt","Upgrade Suspansition"));
		WordList.Add(new cLanguageWordEntity("UpgradeSuspansitionText","Gelistirilmis suspansiyon, aracinizi daha dengeli yapar. Daha yuksek suspansiyon seviyesi aracin sert dususlerde ziplamadan daha hizli toparlanmasini saglar.\nFiyat : ","Upgrade Suspansition.\nPrice : "));
		
		WordList.Add(new cLanguageWordEntity("UpgradeFrontDriveHeader","Onden Cekis Yukselt","Upgrade Front Drive"));
		WordList.Add(new cLanguageWordEntity("UpgradeFrontDriveText","Gelistirilmis Onden Cekis, aracinizin cekisini arttirir. Daha yuksek tirmanma, cekis ve yol tutusu saglar.\nFiyat : ","Upgrade Front Drive.\nPrice : "));
		
		WordList.Add(new cLanguageWordEntity("UpgradeWheelsHeader","Lastikleri Yukselt","Upgrade Wheels"));
		WordList.Add(new cLanguageWordEntity("UpgradeWheelsText","Gelistirilmis lastikler daha iyi yol tutusu saglar. Yol tutusu minimum patenaj ile kalkis yapmanizi saglar.\nFiyat : ","Upgrade Wheels.\nPrice : "));
		
		WordList.Add(new cLanguageWordEntity("UpgradeAerodynamicHeader","Ayrodinamik Yukselt","Upgrade Aerodynamics"));
		WordList.Add(new cLanguageWordEntity("UpgradeAerodynamicText","Gelistirilmis ayrodinamik daha iyi yol tutusu saglar. Ayrodinamik ruzgar akimini kullanarak aracin yola yapismasini saglar.\nFiyat : ","Upgrade Aerodynamic.\nPrice : "));
		
		WordList.Add(new cLanguageWordEntity("UpgradeAirRotationHeader","Havada Donus Yukselt","Upgrade Air Rotation"));
		WordList.Add(new cLanguageWordEntity("UpgradeAirRotationText","Gelistirilmis havada donus aracinizi havadayken daha rahat kontrol etmenizi ve daha fazla akrobasi yapmanizi saglar. \nFiyat : ","Upgrade Air Rotation.\nPrice : "));
		
		WordList.Add(new cLanguageWordEntity("UpgradeFuelTankHeader","Yakit Deposu Yukselt","Upgrade Fuel Tank"));
		WordList.Add(new cLanguageWordEntity("UpgradeFuelTankText","Gelistirilmis yakit deposu bir depo benzinle daha uzun yol katetmenizi saglar. \nFiyat : ","Upgrade Fuel Tank.\nPrice : "));
		
		
		// Messages for the video reward and for network failures.
		WordList.Add(new cLanguageWordEntity("WatchVideo","Roket Icin Videoyu Izle","Watch Video For Rocket"));
		WordList.Add(new cLanguageWordEntity("NeedInternet","Internet Baglantisi Gerekli","Need Internet Connection"));
		WordList.Add(new cLanguageWordEntity("ConnectionError","Baglanti Problemi","Connection Problem"));
		
		
		WordList.Add(new cLanguageWordEntity("GearUp","Vites Arttir","Gear Up"));
		WordList.Add(new cLanguageWordEntity("GearDown","Vites Azalt","Gear Down"));
		
		WordList.Add(new cLanguageWordEntity("SaveMe","Beni Kurtar","Save Me"));
		
		// Labels for social login, sharing and invites. The Turkish values here include non-ASCII
		// letters, while most other entries do not.
		WordList.Add(new cLanguageWordEntity("LoginWithFacebook","Facebook ile Giris Yap","Login With Facebook"));
		
		WordList.Add(new cLanguageWordEntity("Rank","En iyiler","Rank"));
		
		WordList.Add(new cLanguageWordEntity("FBShareHeader","Ben, bu mükemmel oyunu oynuyorum","I'm playing this awesome game"));
		WordList.Add(new cLanguageWordEntity("FBShareLinkName","Bu oyunu kesinlikle deneyin","Check out this game"));
		
		WordList.Add(new cLanguageWordEntity("FBInviteHeader","Arkadaşlarını sana katılması için davet et.","Invite your friends to join now you"));
		WordList.Add(new cLanguageWordEntity("FBInviteText","Bu oyunu mükemmel, şimdi bana katılın.","This game is awesome, join me. now."));
		WordList.Add(new cLanguageWordEntity("FBInviteButtonText","Arkadaslarini Davet Et","Invite your friend"));
		
		WordList.Add(new cLanguageWordEntity("FBShareButtonText","Arkadaslarinla Paylas","Share your friend"));
		
		WordList.Add(new cLanguageWordEntity("FBLogoutText","Facebook Oturumunu Kapat","Logout Facebook"));
		
		// Second "Back" entry. The earlier one is found first, so a Turkish lookup of "Back" gives
		// "Onceki", not "Geri".
		WordList.Add(new cLanguageWordEntity("Back","Geri","Back"));
		// Lookups go by the code only, so callers ask for "TargetScore" even though the English
		// value reads "High Score".
		WordList.Add(new cLanguageWordEntity("TargetScore","Hedef","High Score"));
		
		WordList.Add(new cLanguageWordEntity("Missions","Gorevler","Missions"));
		WordList.Add(new cLanguageWordEntity("Warning","Uyari","Warning"));
		
		WordList.Add(new cLanguageWordEntity("PleaseUpdateGame","Lutfen Oyununuzu Guncelleyin!","Please, Update Your Game!"));
		
		WordList.Add(new cLanguageWordEntity("Gift","Hediye","Gift"));
		
		WordList.Add(new cLanguageWordEntity("Statistics","Istatistikler","Statistics"));
		WordList.Add(new cLanguageWordEntity("ComingSoon","Cok Yakinda","Coming Soon"));
		
		
		
		/// Istatistikler ///
		WordList.Add(new cLanguageWordEntity("TotalScoreMeter","Toplam katedilen mesafe","Total traveled distance"));
		// Statistic labels follow the names of the counters they describe.
		WordList.Add(new cLanguageWordEntity("TotalTakenGold","Simdiye kadar toplanan para","Total picked gold"));
		
		WordList.Add(new cLanguageWordEntity("TotalAirTimeCount","Toplam ucus","Total Air Time Count"));
		WordList.Add(new cLanguageWordEntity("TotalBackFlipCount","Toplam geri takla","Total Back Flip Count"));
		WordList.Add(new cLanguageWordEntity("TotalFlipCount","Toplam one takla","Total Flip Count"));
		
		
		WordList.Add(new cLanguageWordEntity("MaxFlipSameTime","Bir ucusta atilan en fazla one takla sayisi","Max Flip Same Air Time"));
		WordList.Add(new cLanguageWordEntity("MaxBackFlipSameTime","Bir ucusta atilan en fazla geri takla sayisi","Max Back Flip Same Air Time"));
		
		
		WordList.Add(new cLanguageWordEntity("TotalAirPrice","Toplam ucarak kazinilan para","Total Air Gold"));
		WordList.Add(new cLanguageWordEntity("MaxAirPrice","Bir ucusda kazanilan en fazla para","Max Air Gold"));
		
		
		// Each NoGhostDriver and InGhostDriver pair splits one counter by whether fire mode was
		// off or on.
		WordList.Add(new cLanguageWordEntity("NoGhostDriverTotalBackFlipCount","Alev modunda degilken atilan toplam geri takla sayisi","Total Back Flip Count in No Fire Mod"));
		WordList.Add(new cLanguageWordEntity("NoGhostDriverTotalFlipCount","Alev modunda degilken atilan toplam one takla sayisi","Total Flip Count in No Fire Mod"));
		
		WordList.Add(new cLanguageWordEntity("NoGhostDriverMaxFlipSameTime","Alev modunda degilken bir ucusta atilan en fazla one takla sayisi","Max Flip Same Air Time in No Fire Mod"));
		WordList.Add(new cLanguageWordEntity("NoGhostDriverMaxBackFlipSameTime","Alev modunda degilken bir ucusta atilan en fazla geri takla sayisi","Max Back Flip Same Air Time in No Fire Mod"));
		
		WordList.Add(new cLanguageWordEntity("NoGhostDriverTotalAirPrice","Alev modunda degilken toplam ucarak kazinilan para","Total Air Gold in No Fire Mod"));
		WordList.Add(new cLanguageWordEntity("NoGhostDriverMaxAirPrice","Alev modunda degilken bir ucusda kazanilan en fazla para","Max Air Gold in No Fire Mod"));
		
		
		WordList.Add(new cLanguageWordEntity("InGhostDriverTotalBackFlipCount","Alev modunda iken  atilan toplam geri takla sayisi","Total Back Flip Count in Fire Mod"));
		WordList.Add(new cLanguageWordEntity("InGhostDriverTotalFlipCount","Alev modunda iken  atilan toplam one takla sayisi","Total Flip Count in Fire Mod"));
		
		WordList.Add(new cLanguageWordEntity("InGhostDriverMaxFlipSameTime","Alev modunda iken  bir ucusta atilan en fazla one takla sayisi","Max Flip Same Air Time in Fire Mod"));
		WordList.Add(new cLanguageWordEntity("InGhostDriverMaxBackFlipSameTime","Alev modunda iken  bir ucusta atilan en fazla geri takla sayisi","Max Back Flip Same Air Time in Fire Mod"));
		
		WordList.Add(new cLanguageWordEntity("InGhostDriverTotalAirPrice","Alev modunda iken  toplam ucarak kazinilan para","Total Air Gold in Fire Mod"));
		WordList.Add(new cLanguageWordEntity("InGhostDriverMaxAirPrice","Alev modunda iken  bir ucusda kazanilan en fazla para","Max Air Gold in Fire Mod"));
		
		WordList.Add(new cLanguageWordEntity("MaxAirMeter","Uculan en uzun mesafe","max traveled air time distance"));
		
		WordList.Add(new cLanguageWordEntity("OutOfFuel_DeadCount","Benzin biterek oyun sonlanma sayisi","Out Of Fuel Dead Count"));
		WordList.Add(new cLanguageWordEntity("NeckFliped_DeadCount","Boyun kirilarak oyun sonlanma sayisi","Neck Fliped Dead Count"));
		
		WordList.Add(new cLanguageWordEntity("UsedKeyCount","Simdiye kadar kullanilan anahtar sayisi","Used Key Count"));
		
		// Award titles shown for achievements.
		WordList.Add(new cLanguageWordEntity("Award","Hediye","Award"));
		WordList.Add(new cLanguageWordEntity("Awards","Hediyeler","Awards"));
		
		WordList.Add(new cLanguageWordEntity("LordOfClimb","yollarin fatihi","Lord Of Climb"));
		WordList.Add(new cLanguageWordEntity("KingOfFlip","One Takla Ustasi","King Of Flip"));
		WordList.Add(new cLanguageWordEntity("SeniorOfBackFlip","Geri Takla Krali","Senior Of Back Flip"));
		WordList.Add(new cLanguageWordEntity("SultanOfAir","Havalarin sultani","Sultan Of Air"));
		WordList.Add(new cLanguageWordEntity("MasterOfPogoSticks","Zip zip efendisi","Master Of Pogo Sticks"));
		WordList.Add(new cLanguageWordEntity("Heeled","Para babasi","Heeled"));
		
		WordList.Add(new cLanguageWordEntity("ImmortalGhost","Olumsuz Yarisci","Immortal Racer"));
		
		
		// Both languages break this label over two lines, which suits a small button.
		WordList.Add(new cLanguageWordEntity("NotShowNextTime","Birdaha\ngosterme","Not Show\nNext Time"));
		
		WordList.Add(new cLanguageWordEntity("TakeMissions","Görevi Al","Take Missions"));
		
		
		
		WordList.Add(new cLanguageWordEntity("Mission","Gorevi","Mission"));
		WordList.Add(new cLanguageWordEntity("Now","Suanda","Now"));
		// Mission progress labels. The codes keep the spelling "Complate", and callers must use it
		// exactly.
		WordList.Add(new cLanguageWordEntity("AllMissionsComplate","Tum gorevler tamamlandi","All Missions Complate"));
		
		WordList.Add(new cLanguageWordEntity("MissionComplate","Gorevi tamamlandi","Mission Complate"));
		
		WordList.Add(new cLanguageWordEntity("MissionStatus","Gorev Durumu","Mission Status"));
		WordList.Add(new cLanguageWordEntity("Remaining","Kalan","Remaining"));
		WordList.Add(new cLanguageWordEntity("Complate","Tamamlandi","Complate"));
		
		// Mission texts contain a {0} composite-format placeholder. GetWordValue returns the
		// placeholder untouched, so the text has to go through string.Format with the target
		// value; 500 gives "You must travele 500 meter in single game".
		WordList.Add(new cLanguageWordEntity("Mission_ScoreMeter","Bir oyunda {0} metre yol kat etmelisin","You must travele {0} meter in single game"));
		WordList.Add(new cLanguageWordEntity("Mission_Gold","Bir oyunda {0} altin toplamalisin","You must collect {0} gold in single game"));
		
		WordList.Add(new cLanguageWordEntity("Mission_AirMeter","Birkerede {0} metre havada ucmalisin","You must travele {0} meter on air"));
		WordList.Add(new cLanguageWordEntity("Mission_AirPrice","Birkerede ucarak {0} para kazanmalisin","You must collect {0} gold on air"));
		
		WordList.Add(new cLanguageWordEntity("Mission_BackFlipSameTime","Bir ucusda {0} geri takla atmalisin","You must do {0} back flip on same air time"));
		WordList.Add(new cLanguageWordEntity("Mission_FlipSameTime","Bir ucusda {0} one takla atmalisin","You must do {0} flip on same air time"));
		
		WordList.Add(new cLanguageWordEntity("Mission_TotalAirPrice","Bir oyunda ucuslardan {0} para kazanmalisin","You must collect {0} gold on air in single game"));
		WordList.Add(new cLanguageWordEntity("Mission_TotalAirTimeCount","Bir oyunda ayri ayri {0} kere ucarak para kazanmalısın","You must be on air count of {0}"));
		
		WordList.Add(new cLanguageWordEntity("Mission_TotalBackFlipCount","Bir oyunda toplam {0} geri takla atmalisin","You must do {0} back flip in single game"));
		WordList.Add(new cLanguageWordEntity("Mission_TotalFlipCount","Bir oyunda toplam {0} one takla atmalisin","You must do {0} flip in single game"));
		
		WordList.Add(new cLanguageWordEntity("Mission_InGhostDriverMaxAirPrice","Alev modunda iken  birkerede ucarak {0} para kazanmalisin","You must collect {0} gold on air with Fire Mod"));
		// The leading space in the Turkish value is part of the returned text.
		WordList.Add(new cLanguageWordEntity("Mission_InGhostDriverMaxBackFlipCountSameTime"," Alev modunda iken  bir ucusda {0} geri takla atmalisin","You must do {0} back flip on same air time with Fire Mod"));
		WordList.Add(new cLanguageWordEntity("Mission_InGhostDriverMaxFlipCountSameTime"," Alev modunda iken  bir ucusda {0} one takla atmalisin","You must do {0} flip on same air time with Fire Mod"));
		
		WordList.Add(new cLanguageWordEntity("Mission_InGhostDriverTotalAirPrice","Bir oyunda Alev modunda iken  ucuslardan {0} para kazanmalisin","You must collect {0} gold on air with Fire Mod in single game"));
		WordList.Add(new cLanguageWordEntity("Mission_InGhostDriverTotalBackFlip","Bir oyunda Alev modunda iken  toplam {0} geri takla atmalisin","You must do {0} back flip with Fire Mod in single game"));
		WordList.Add(new cLanguageWordEntity("Mission_InGhostDriverTotalFlip","Bir oyunda Alev modunda iken  toplam {0} one takla atmalisin","You must do {0} flip with Fire Mod in single game"));
		
		
		WordList.Add(new cLanguageWordEntity("Mission_NoGhostDriverMaxAirPrice","Alev modunda degilken birkerede ucarak {0} para kazanmalisin","You must collect {0} gold on air without Fire Mod"));
		WordList.Add(new cLanguageWordEntity("Mission_NoGhostDriverMaxBackFlipCountSameTime"," Alev modunda degilken bir ucusda {0} geri takla atmalisin","You must do {0} back flip on same air time without Fire Mod"));
		WordList.Add(new cLanguageWordEntity("Mission_NoGhostDriverMaxFlipCountSameTime"," Alev modunda degilken bir ucusda {0} one takla atmalisin","You must do {0} flip on same air time without Fire Mod"));
		
		WordList.Add(new cLanguageWordEntity("Mission_NoGhostDriverTotalAirPrice","Bir oyunda Alev modunda degilken ucuslardan {0} para kazanmalisin","You must collect {0} gold on air without Fire Mod in single game"));
		WordList.Add(new cLanguageWordEntity("Mission_NoGhostDriverTotalBackFlip","Bir oyunda Alev modunda degilken toplam {0} geri takla atmalisin","You must do {0} back flip without Fire Mod in single game"));
		WordList.Add(new cLanguageWordEntity("Mission_NoGhostDriverTotalFlip","Bir oyunda Alev modunda degilken toplam {0} one takla atmalisin","You must do {0} flip without Fire Mod in single game"));

		// The value holds both a line break and a trailing smiley.
		WordList.Add(new cLanguageWordEntity("MotivationMessage1", "Hadi son yokuslar\nSonra Dinleniceksin :)", "little more patience\nyou will rest :)"));
	}
	
	/// <summary>
	/// Scans the list from the front and compares codes with string.Equals, which is ordinal and
	/// case-sensitive, so "back" does not find "Back". On a match it returns the column for "tr" or
	/// "en". For any other active code the scan carries on past the match and ends in the not-found
	/// branch. It returns a message rather than null, so a missing code shows up as visible text.
	/// Each call costs time in proportion to the table size.
	/// </summary>
	public static string GetWordValue(string _WordCode)
	{
		for (int i = 0; i < WordList.Count; i++)
		{
			if (WordList[i].WordCode.Equals(_WordCode))
			{
				if (ActiveLanguageCode.Equals("tr"))
				{
					return WordList[i].TR_WordValue;
				}
				
				if (ActiveLanguageCode.Equals("en"))
				{
					return WordList[i].EN_WordValue;
				}
			}
		}
		
		
		// Reached when no entry has the code, or when the active code is neither "tr" nor "en".
		// Where the language is known, the message is written in it.
		if (ActiveLanguageCode.Equals("tr"))
		{
			return "Kelime bulunamadi!";
		}
		
		if (ActiveLanguageCode.Equals("en"))
		{
			return "Word value not found!";
		}
		
		// Any other code, such as "de", falls back to the Turkish message.
		return "Kelime bulunamadi!";
	}
	
	/// <summary>
	/// Shortcut with no parameters that calls SelectLanguage with the fixed code "en".
	/// </summary>
	public static void Select_EN_Language()
	{
		SelectLanguage("en");
	}
	
	/// <summary>
	/// Shortcut with no parameters that calls SelectLanguage with the fixed code "tr".
	/// </summary>
	public static void Select_TR_Language()
	{
		SelectLanguage("tr");
	}

	/// <summary>
	/// Reads the settings object, not the ActiveLanguageCode cache. The two agree after
	/// InitializeLanguages or SelectLanguage but can differ if the setting is changed some other
	/// way. Throws if the saved code is null.
	/// </summary>
	public static bool IsTRSelected()
	{
		return GameGraph.Setting.LanguageCode.Equals ("tr");
	}

	/// <summary>
	/// Same check as IsTRSelected, for "en".
	/// </summary>
	public static bool IsENSelected()
	{
		return GameGraph.Setting.LanguageCode.Equals ("en");
	}

	/// <summary>
	/// The order of steps matters: the code is stored and saved, the cache is updated, and only
	/// then do the refreshers run, so their lookups already see the new language. Refreshing before
	/// updating the cache would redraw in the old language. Any string is accepted; a code other
	/// than "tr" or "en" is saved as well and makes every lookup return the Turkish not-found text.
	/// </summary>
	public static void SelectLanguage(string _Code)
	{
		GameGraph.Setting.LanguageCode = _Code;
		GameGraph.Setting.Save();
		
		ActiveLanguageCode = GameGraph.Setting.LanguageCode;
		
		RefreshLanguages();
	}
	
	public static void RefreshLanguages()
	{
		// Unity's FindObjectsOfType skips objects on inactive GameObjects, so those keep their old
		// text until refreshed some other way. The search walks the loaded scenes, so it runs once
		// per language change and not once per lookup.
		cBaseLanguageRefresher[] _BaseLanguageRefresher = MonoBehaviour.FindObjectsOfType<cBaseLanguageRefresher>();
		for (int i = 0; i < _BaseLanguageRefresher.Length; i++)
		{
			_BaseLanguageRefresher[i].RefreshLanguage();
		}
	}
}

/// <summary>
/// Base class for components that redraw their own text. Each subclass implements RefreshLanguage,
/// and RefreshLanguages calls it on every active instance after a language change.
/// </summary>
public abstract class cBaseLanguageRefresher : MonoBehaviour
{
	public abstract void RefreshLanguage();
}

/// <summary>
/// A value type, so WordList[i] yields a copy, and changing a field on that copy leaves the entry
/// in the list unchanged. Entries are matched only by WordCode.
/// </summary>
public struct cLanguageWordEntity
{
	public string WordCode;
	public string TR_WordValue;
	public string EN_WordValue;
	
	/// <summary>
	/// The argument order is code, Turkish, English. Swapping the last two arguments at a call site
	/// would swap what each language shows.
	/// </summary>
	public cLanguageWordEntity(string _WordCode,string _TR_WordValue,string _EN_WordValue)
	{
		WordCode = _WordCode;
		TR_WordValue = _TR_WordValue;
		EN_WordValue = _EN_WordValue;
	}
}
