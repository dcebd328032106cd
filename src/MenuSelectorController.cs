/*
 * Runs a horizontal car carousel: it spawns one card per car factory plus ten placeholder cards as
 * children, lays them in a row from the screen centre, and moves them together by the pointer's
 * horizontal drag. After release the drag speed decays, and once it is nearly zero the row eases
 * so the nearest card, or a tapped one, lands on the centre. Cards scale up as they approach the
 * centre. A quick tap on the centred card opens the unlock prompt for a locked car or moves on
 * through NextButton; other classes read the centred card through GetSelectedFactoryID and
 * ReloadSelected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MenuSelectorController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Card the row should settle on; null means settle on whichever card is nearest the centre.
    /// </summary>
    private GameObject SelectedObject;
    /// <summary>
    /// Unscaled time of the last press, used to tell a tap from a drag.
    /// </summary>
    private float DownTime;
    /// <summary>
    /// Base card scale; UpScaleInc is the extra added at the centre, so with defaults a centred
    /// card reaches 4.
    /// </summary>
    private float Scale = 2f;
    private float UpScaleInc = 2f;
    /// <summary>
    /// Card spacing in pixels for an 800-pixel-high screen; PreperePosition scales it to the real
    /// height, and it also bounds scaling and overscroll.
    /// </summary>
    private int Distance = 500;
    private bool mTouching;
    private bool mMousePosSetted;
    private Vector3 mMouseScreenPos3D;
    private Vector3 mLastMousePosition;
    /// <summary>
    /// Last frame's horizontal drag, reused as momentum after release.
    /// </summary>
    private Vector3 mMouseMovment;
    /// <summary>
    /// Screen-space x of the centre line, set once in PreperePosition.
    /// </summary>
    private float mCenter;
    void Start()
    {
        // Cards must exist as children before PreperePosition lays them out.
        LoadCars();
        PreperePosition();
        // Preselects the last used car so the row eases onto it at start; with no matching ID it
        // stays null and the nearest card is used.
        SelectedObject = GetGameObjectByID(GameGraph.Setting.LastSelectedCarID);
    }

    public void LoadCars()
    {
        string CarPrefabPath = "Prefabs/CarSelector/CarItem";

        for (int i = 0; i < CarFactoryGraph.CarFactories.Count; i++)
        {
            // The ID is written into the loaded prefab itself before each Instantiate, so each
            // copy carries the ID current when it was made.
            GameObject _CarItem = (GameObject)Resources.Load(CarPrefabPath);

            CarItemScript _CarItemScript = _CarItem.GetComponent<CarItemScript>();
            _CarItemScript.PlayerFactoryID = CarFactoryGraph.CarFactories[i].CarID.ID;

            GameObject _NewObject = (GameObject)Instantiate(_CarItem, new Vector3(0f, 0f, 0f), Quaternion.identity);
            _NewObject.transform.SetParent(gameObject.transform);
        }

        // Ten placeholder cards with ID -1 follow the real cars at the end of the row.
        for (int i = 0; i < 10; i++)
        {
            GameObject _CarItem = (GameObject)Resources.Load(CarPrefabPath);

            CarItemScript _CarItemScript = _CarItem.GetComponent<CarItemScript>();
            _CarItemScript.PlayerFactoryID = -1;

            GameObject _NewObject = (GameObject)Instantiate(_CarItem, new Vector3(0f, 0f, 0f), Quaternion.identity);
            _NewObject.transform.SetParent(gameObject.transform);
        }
    }

    public void ReloadSelected()
    {

        // Starting minimum; any card within 9999 pixels of the centre replaces it.
        float MinDistance = 9999f;

        // Reloads each card that is closer to the centre than all earlier children; the last one
        // reloaded is the centred card.
        for (int i = 0; i < transform.childCount; i++)
        {
            Vector3 _Position = transform.GetChild(i).transform.position;
            if (MinDistance > Mathf.Abs(mCenter - _Position.x))
            {
                MinDistance = Mathf.Abs(mCenter - _Position.x);

                CarItemScript _CarItemScript = transform.GetChild(i).gameObject.GetComponent<CarItemScript>();
                _CarItemScript.ReloadData();

            }
        }
    }

    private void PreperePosition()
    {
        // A ratio of 1 leaves Scale and UpScaleInc unchanged.
        float Ratio = 1f;
        Scale = Scale * Ratio;
        UpScaleInc = UpScaleInc * Ratio;

        // E.g. a 1080-pixel-high screen gives 500 * 1080 / 800 = 675 pixels; the int cast
        // truncates any fraction.
        Distance = (int)(Distance * Screen.height / 800f);

        mCenter = Screen.width / 2f;
        for (int i = 0; i < transform.childCount; i++)
        {
            // Child i sits i spacings right of the centre on the vertical middle; with spacing 675
            // on a 1920-wide screen, child 2 lands at 960 + 1350 = 2310.
            if (i == 0)
            {
                Vector3 _Position = transform.GetChild(i).transform.position;
                _Position.x = mCenter;
                _Position.y = Screen.height / 2;
                transform.GetChild(i).transform.position = _Position;
            }
            else
            {
                Vector3 _Position = transform.GetChild(i).transform.position;
                _Position.x = mCenter + (i * Distance);
                _Position.y = Screen.height / 2;
                transform.GetChild(i).transform.position = _Position;

            }
        }
    }

    /// <summary>
    /// Samples the pointer at the start of every Update, so each frame's drag is measured from the
    /// frame before and the release is seen in the next frame.
    /// </summary>
    void SamplePointer()
    {
        if (mTouching)
        {
            mMouseScreenPos3D = Input.mousePosition;
            mMousePosSetted = true;
        }
        else {
            mMousePosSetted = false;
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        GameObject _SelectedObject = GetSelectedGameObject();
        GameObject _MouseOverObject = GetMouseOverSelected(eventData.position);


        RectTransform _SelectedRect = _SelectedObject.GetComponent<RectTransform>();


        float MovmentDistance = Vector3.Distance(eventData.pressPosition, eventData.position);

        // A tap is a release within 0.2 s of the press that moved under 2 pixels; anything else is
        // a drag and only clears mTouching.
        if ((Time.unscaledTime - DownTime) < 0.2f && MovmentDistance < 2)
        {
            // Tapping the centred card acts on it; tapping elsewhere changes where the row
            // settles.
            if (_MouseOverObject == _SelectedObject)
            {
                bool _IsOver = UIUtils.IsPositionOver(eventData.position, _SelectedRect);

                if (_IsOver)
                {
                    // Placeholder cards return -1 and are ignored.
                    int _FactoryID = GetSelectedFactoryID();

                    if (_FactoryID != -1)
                    {
                        cBasePlayerFactory _PlayerFactory = CarFactoryGraph.GetFactoryByID(_FactoryID);

                        if (_PlayerFactory.CarData.Locked)
                        {
                            // A locked car opens the unlock prompt; an unlocked one goes through
                            // NextButton.Next, which saves the choice and changes scene.
                            CarItemScript.OpenCar(_FactoryID, _PlayerFactory);
                        }
                        else
                        {
                            FindObjectOfType<NextButton>().Next();
                        }
                    }
                }
            }
            else
            {
                // Tapping another card makes it the target; tapping empty space gives null, so the
                // nearest card wins.
                SelectedObject = _MouseOverObject;
            }
        }

        // Clearing this makes the next SamplePointer end drag tracking and start momentum.
        mTouching = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Dropping the target lets the row follow the finger freely until a later tap sets one.
        SelectedObject = null;
        DownTime = Time.unscaledTime;
        mTouching = true;
        // Baseline for the first drag delta, so the row does not jump on the first frame.
        mLastMousePosition = Input.mousePosition;

    }

    void Update()
    {
        SamplePointer();
        if (mMousePosSetted)
        {
            // Horizontal drag since last frame; the conversion to Vector2 drops z.
            Vector2 _Movement = mMouseScreenPos3D - mLastMousePosition;
            mMouseMovment = _Movement;
            mLastMousePosition = mMouseScreenPos3D;
            for (int i = 0; i < transform.childCount; i++)
            {
                if (i == 0)
                {
                    Vector3 _Position = transform.GetChild(i).transform.position;

                    // The first card may sit at most Distance right of centre, e.g. centre 960,
                    // spacing 675, first card at 1600: a +100 drag becomes 1635 - 1600 = 35.
                    if ((_Position.x + _Movement.x) - mCenter > Distance)
                    {
                        _Movement.x = (mCenter + Distance) - (_Position.x);
                    }

                }
                // The last card may sit at most Distance left of centre, limiting scroll past the
                // end of the row.
                Vector3 _LastPos = transform.GetChild(transform.childCount - 1).transform.position;
                if ((_LastPos.x + _Movement.x) - mCenter < -Distance)
                {
                    _Movement.x = (mCenter - Distance) - _LastPos.x;
                }

                Vector3 _PositionTemp = transform.GetChild(i).transform.position;
                // Every card shifts by the same clamped amount, so spacing stays fixed.
                _PositionTemp.x += _Movement.x;
                transform.GetChild(i).transform.position = _PositionTemp;

            }
        }
        else 
        {
            // This frame uses the stored movement, then it decays by deltaTime*10 of itself, e.g.
            // at 60 fps 40 pixels becomes about 33.3.
            Vector3 _MouseMovment = mMouseMovment;
            mMouseMovment = new Vector3(Mathf.Lerp(mMouseMovment.x, 0, Time.deltaTime * 10f), mMouseMovment.y, mMouseMovment.z);

            for (int i = 0; i < transform.childCount; i++)
            {
                if (i == 0)
                {
                    Vector3 _Position = transform.GetChild(i).transform.position;

                    // The same first-card and last-card clamps bound the momentum glide.
                    if ((_Position.x + _MouseMovment.x) - mCenter > Distance)
                    {
                        _MouseMovment.x = (mCenter + Distance) - (_Position.x);
                    }

                }
                Vector3 _LastPos = transform.GetChild(transform.childCount - 1).transform.position;
                if ((_LastPos.x + _MouseMovment.x) - mCenter < -Distance)
                {
                    _MouseMovment.x = (mCenter-Distance) - _LastPos.x;
                }
           

                Vector3 _PositionTemp = transform.GetChild(i).transform.position;
                _PositionTemp.x += _MouseMovment.x;
                transform.GetChild(i).transform.position = _PositionTemp;
            }

            // Once the glide falls below 1 pixel per frame, momentum is zeroed and the row eases
            // onto a card every frame.
            if (Mathf.Abs(_MouseMovment.x) < 1)
            {
                mMouseMovment.x = 0;
                Vector3 _MinPosition =  transform.GetChild(0).transform.position;
                for (int i = 0; i < transform.childCount; i++)
                {
                    // Finds the card nearest the centre, starting from the first child.
                    if (Mathf.Abs(mCenter - transform.GetChild(i).transform.position.x) < Mathf.Abs(mCenter - _MinPosition.x))
                    {
                        _MinPosition = transform.GetChild(i).transform.position;

                    }
                }

                // A chosen target overrides the nearest card.
                if (SelectedObject != null)
                {
                    _MinPosition = SelectedObject.transform.position;
                }


                // Each frame moves every card deltaTime*10 of the remaining offset, e.g. 300
                // pixels off at 60 fps moves 50, shrinking as the card nears.
                float _Movement = mCenter - _MinPosition.x;
                for (int i = 0; i < transform.childCount; i++)
                {
                    Vector3 _PositionTemp = transform.GetChild(i).transform.position;
                    _PositionTemp.x = Mathf.Lerp(_PositionTemp.x, _PositionTemp.x + _Movement, Time.deltaTime * 10f);
                     transform.GetChild(i).transform.position = _PositionTemp;
                }
          
            }
        }

        // Scale falls linearly from Scale + UpScaleInc at the centre to Scale at Distance away and
        // stays there beyond; with defaults and spacing 675, a card 337.5 pixels off gets 2 + (2 -
        // 0.5 * 2) = 3.
        for (int i = 0; i < transform.childCount; i++)
        {
            Vector3 _Position = transform.GetChild(i).transform.position;

            float _PozitionAbs = Mathf.Abs(_Position.x - mCenter);

            float ScaleDif = 0;
            if (_PozitionAbs > Distance)
            {
                ScaleDif = 0f;
            }
            else
            {
                ScaleDif = (UpScaleInc - ((_PozitionAbs / Distance) * UpScaleInc));
            }

            Vector3 _Scale = transform.GetChild(i).localScale;
            _Scale.x = Scale + ScaleDif;
            _Scale.y = Scale + ScaleDif;
            transform.GetChild(i).localScale = _Scale;
        }
    }

    /// <summary>
    /// Returns the child nearest the centre line; the strict comparison lets the earlier child win
    /// a tie, and with no children it returns null.
    /// </summary>
    public GameObject GetSelectedGameObject()
    {
        GameObject _Object = null;
        float MinDistance = 9999f;
        for (int i = 0; i < transform.childCount; i++)
        {
            Vector3 _Position = transform.GetChild(i).transform.position;
            if (MinDistance > Mathf.Abs(mCenter - _Position.x))
            {
                MinDistance = Mathf.Abs(mCenter - _Position.x);
                _Object = transform.GetChild(i).gameObject;
            }
        }
        return _Object;
    }

    /// <summary>
    /// Returns the first child whose card has the ID, or null; asking for -1 finds the first
    /// placeholder.
    /// </summary>
    public GameObject GetGameObjectByID(int _ID)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            CarItemScript _CarItem = transform.GetChild(i).gameObject.GetComponent<CarItemScript>();
            if (_CarItem.PlayerFactoryID == _ID)
            {
                return transform.GetChild(i).gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Same nearest search, returning the card's PlayerFactoryID, which is -1 for a placeholder;
    /// with no children it returns 0.
    /// </summary>
    public int GetSelectedFactoryID()
    {
        int _ID = 0;
        float MinDistance = 9999f;
        for (int i = 0; i < transform.childCount; i++)
        {
            Vector3 _Position = transform.GetChild(i).transform.position;
            if (MinDistance > Mathf.Abs(mCenter - _Position.x))
            {
                MinDistance = Mathf.Abs(mCenter - _Position.x);
                CarItemScript _CarItemScript = transform.GetChild(i).gameObject.GetComponent<CarItemScript>();

                _ID = _CarItemScript.PlayerFactoryID;
            }
        }
        return _ID;
    }
    /// <summary>
    /// Hit-tests the children in order and returns the first whose rectangle contains the screen
    /// position, or null.
    /// </summary>
    public GameObject GetMouseOverSelected(Vector2 _Position)
    {
 
        for (int i = 0; i < transform.childCount; i++)
        {
            RectTransform _Rect = transform.GetChild(i).gameObject.GetComponent<RectTransform>();

            bool _IsOver = UIUtils.IsPositionOver(_Position, _Rect);

            if (_IsOver)
            {
                return transform.GetChild(i).gameObject;
            }
        }
        return null;
    }
}
