/*
 * Toggles between automatic and manual gear on pointer down, and shows one of four sprites chosen
 * by gear mode and by whether Turkish is selected. The mode starts from GameGraph.AutomaticGear
 * but lives only in the static AutoGear here; NextButton copies it back when leaving car
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class GearButton : cBaseLanguageRefresher, IPointerDownHandler
{
    /// <summary>
    /// Static, which lets NextButton read it as GearButton.AutoGear without a reference to this
    /// component.
    /// </summary>
    public static bool AutoGear;
    private Image BackGoundImage;
    public Sprite AutoGear_TR;
    public Sprite AutoGear_EN;
    public Sprite ManuelGear_TR;
    public Sprite ManuelGear_EN;
    void Start()
    {
        AutoGear = GameGraph.AutomaticGear;
        BackGoundImage = gameObject.GetComponent<Image>();
        RefreshLanguage();
    }

    public override void RefreshLanguage()
    {
        if (LanguageManager.IsTRSelected())
        {
            if (AutoGear)
            {
                BackGoundImage.sprite = AutoGear_TR;
            }
            else
            {
                BackGoundImage.sprite = ManuelGear_TR;
            }
        }
        else
        {
            if (AutoGear)
            {
                BackGoundImage.sprite = AutoGear_EN;
            }
            else
            {
                BackGoundImage.sprite = ManuelGear_EN;
            }
        }
    }

    void Update()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        ButtonClickSoundController.Instance.Play();
        // Each press flips the mode and swaps the sprite immediately.
        AutoGear = !AutoGear;
        RefreshLanguage();
    }




}
