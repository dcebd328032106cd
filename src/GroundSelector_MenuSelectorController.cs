/*
 * Runs a horizontally scrolling strip of ground cards that the user drags with the pointer. Start
 * builds one card per ground factory plus ten placeholders, lays them out in a row starting at
 * screen centre, and picks the last chosen ground as the card to snap to. While touching, each
 * Update moves every card by the pointer's frame delta; after release it moves them by a decaying
 * velocity. It also clamps the row's ends, snaps the nearest or tapped card to the centre once
 * motion fades, and scales each card by its distance from centre. The pointer handlers set the
 * shared touching state and turn short taps into selection, opening or unlock requests.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GroundSelector_MenuSelectorController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    /// <summary>
    /// Card to centre once scrolling stops; null means snap to whichever card is nearest. It is
    /// cleared on every press and set by a tap on a side card.
    /// </summary>
    private GameObject SelectedObject;
    /// <summary>
    /// Base local scale of every card; UpScaleInc is the extra scale added at dead centre, fading
    /// to zero at Distance pixels away.
    /// </summary>
    private float Scale = 2f;
    private float UpScaleInc = 2f;
    /// <summary>
    /// Spacing in pixels between neighbouring cards, rescaled once for screen height in
    /// PreperePosition; it also bounds how far either end of the row may overshoot the centre.
    /// </summary>
    private int Distance = 500;
    /// <summary>
    /// Time.time at press, used to tell a tap (under 0.2 seconds) from a drag.
    /// </summary>
    private float DownTime;
    private bool mTouching = false;
    private bool mMousePosSetted = false;
    private Vector3 mMouseScreenPos3D;
    /// <summary>
    /// Pointer position from the previous frame, seeded at press so the first drag delta is
    /// measured from the press point.
    /// </summary>
    private Vector3 mLastMousePosition;
    /// <summary>
    /// Velocity carried past release: the last frame's drag delta, decayed every frame after that.
    /// </summary>
    private Vector3 mMouseMovment;
    /// <summary>
    /// Screen x of the centre line in pixels; every nearest-to-centre search measures against it.
    /// </summary>
    private float mCenter;
    // Use this for initialization
	void Start () {
        // LoadGrounds must run first so PreperePosition finds the new children to lay out.
        LoadGrounds();
	    PreperePosition();
        // Null when no card has that ID, in which case Update snaps to the nearest card instead.
        SelectedObject = GetGameObjectByID(GameGraph.Setting.LastSelectedGroundID);
	}
    public void LoadGrounds()
    {
        string GroundItemPrefabPath = "Prefabs/GroundSelector/GroundItem";
        for (int i = 0; i < GroundFactoryGraph.GroundFactories.Count; i++)
        {
            var ResourceObject = (GameObject)Resources.Load(GroundItemPrefabPath);
            GroundSelector_GroundItemScript _GroundItemScript = ResourceObject.GetComponent<GroundSelector_GroundItemScript>();
            // The ID is written on the loaded prefab asset itself before cloning, so each clone
            // copies the value set just for it.
            _GroundItemScript.GroundFactoryID = GroundFactoryGraph.GroundFactories[i].GroundID.ID;
            GameObject instantiated = (GameObject)Instantiate(ResourceObject, new Vector3(0, 0, 0), Quaternion.identity);
            instantiated.transform.SetParent(this.gameObject.transform);

        }
        // Ten trailing cards with ID -1, shown as coming-soon placeholders.
        for (int i = 0; i < 10; i++)
        {
            var ResourceObject = (GameObject)Resources.Load(GroundItemPrefabPath);
            GroundSelector_GroundItemScript _GroundItemScript = ResourceObject.GetComponent<GroundSelector_GroundItemScript>();
            _GroundItemScript.GroundFactoryID = -1;
            GameObject instantiated = (GameObject)Instantiate(ResourceObject, new Vector3(0, 0, 0), Quaternion.identity);
            instantiated.transform.SetParent(this.gameObject.transform);

        }
    }
    /// <summary>
    /// Visits children in order and calls ReloadData on each one nearer to centre than all before
    /// it, so the last call lands on the card nearest the centre.
    /// </summary>
    public void ReloadSelected() {
        float mCenteredObjectDistance = 9999;
        for (var i = 0; i < transform.childCount; i++)
        {
            Vector3 _Position = transform.GetChild(i).transform.position;
            if (mCenteredObjectDistance > Mathf.Abs(mCenter - _Position.x))
            {
                mCenteredObjectDistance = Mathf.Abs(mCenter - _Position.x);

                GroundSelector_GroundItemScript GroundItemScript = transform.GetChild(i).gameObject.GetComponent<GroundSelector_GroundItemScript>();
                GroundItemScript.ReloadData();
            }
                
        }
    }
    private void PreperePosition()
    {

        float ScaleRatio = 1f;
        Scale *= ScaleRatio;
        UpScaleInc *= ScaleRatio;
        // Scales spacing from a reference height of 800: a 1600-pixel-tall screen turns 500 into
        // 1000, and a 480-pixel one turns it into 300.
        Distance = (int)(Distance * Screen.height/800f);
        mCenter = Screen.width / 2f;
        for (var i = 0; i < transform.childCount; i++)
        {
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
                // Card i starts i spacings right of centre. With a 1000-wide screen and Distance
                // 500, card 2 sits at x 1500.
                _Position.x = mCenter + i * Distance;
                _Position.y = Screen.height / 2;
                transform.GetChild(i).transform.position = _Position;
            }
        }
    }
    /// <summary>
    /// The pointer position is sampled here while touching, at the start of every Update, which
    /// treats that sample as the drag input.
    /// </summary>
    void SamplePointer() {
        if (mTouching)
        {
            mMouseScreenPos3D = Input.mousePosition;
            mMousePosSetted = true;
        }
        else {
            mMousePosSetted = false;
        }
    }
    /// <summary>
    /// A release counts as a tap only if it comes within 0.2 seconds of the press and the pointer
    /// has moved under 2 pixels; any other release just ends the drag.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        var SelectedGameObject = GetSelectedGameObject();
        var MouseOverGameObject = GetMouseOverSelected(eventData.position);
        RectTransform CurrentSelectedGameObjectRectTransform = SelectedGameObject.GetComponent<RectTransform>();
        float Dif = Vector3.Distance(eventData.pressPosition, eventData.position);
        if (Time.time - DownTime < 0.2f && Dif < 2f)
        {
            // A tap on the centred card acts on it: an unlocked ground goes straight into the Next
            // flow, a locked one starts the unlock purchase, and placeholders do nothing.
            if (MouseOverGameObject == SelectedGameObject)
            {
                bool MouseOverOnSelected = UIUtils.IsPositionOver(eventData.position, CurrentSelectedGameObjectRectTransform);
                if (MouseOverOnSelected)
                {
                    int GroundFactoryID = GetSelectedFactoryID();
                    if (GroundFactoryID != -1)
                    {
                        cBaseGroundFactory GroundFactory = GroundFactoryGraph.GetFactoryByID(GroundFactoryID);
                        if (!GroundFactory.GroundData.Locked)
                        {
                            GameObject.FindObjectOfType<GroundSelector_NextButton>().Next();
                        }
                        else
                        {
                            //try to enable
                            GroundSelector_GroundItemScript.OpenGround(GroundFactoryID, GroundFactory);
                        }
                    }
                }
            }
            else
            {
                // A tap on another card makes it the snap target; a tap on empty space gives null,
                // so the nearest card is used.
                SelectedObject = MouseOverGameObject;
            }
           
        }
        // Cleared last so the next Update takes the coasting branch.
        mTouching = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Dropping the snap target lets a drag settle on whatever card ends up nearest.
        SelectedObject = null;
        DownTime = Time.time;
        mTouching = true;

        mLastMousePosition = Input.mousePosition;
    }
	// Update is called once per frame
    void Update()
    {
        SamplePointer();
        if (mMousePosSetted)
        {
            // The pointer's frame delta, also kept as the velocity that carries on after release.
            Vector2 Movement = (Vector2)(mMouseScreenPos3D - mLastMousePosition);
            mMouseMovment = (Vector3)Movement;
            mLastMousePosition = mMouseScreenPos3D;
            
            for (int i = 0; i < transform.childCount; i++)
            {
                if (i == 0)
                {
                    Vector3 FirstPosition = transform.GetChild(i).transform.position;
                    // Clamps the delta so card 0 stops at most Distance right of centre. With
                    // centre 500 and Distance 500, card 0 at 900 and a delta of 200 gives a delta
                    // of 100, landing the card at 1000.
                    if ((FirstPosition.x + Movement.x) - mCenter > Distance)
                    {
                        Movement.x = mCenter + Distance - FirstPosition.x;
                    }
                }
                {
                    Vector3 LastPosition = transform.GetChild(transform.childCount - 1).transform.position;
                    // In the same way, the last card may not pass more than Distance left of
                    // centre.
                    if ((LastPosition.x + Movement.x) - mCenter < -Distance)
                    {
                        Movement.x = mCenter - Distance - LastPosition.x;
                    }
                }
                
                Vector3 _Position = transform.GetChild(i).transform.position;
                _Position.x += Movement.x;
                transform.GetChild(i).transform.position = _Position;
            }
        }
        else
        {
            Vector3 CurrentMove = mMouseMovment;
            // Each frame the speed moves toward zero by a deltaTime*10 fraction of itself; at 60
            // fps that is about a sixth, so 30 pixels becomes about 25.
            mMouseMovment = new Vector3(Mathf.Lerp(mMouseMovment.x,0,Time.deltaTime*10),mMouseMovment.y, mMouseMovment.z);

            for (int i = 0; i < transform.childCount; i++)
            {
                if (i == 0)
                {
                    Vector3 FirstPosition = transform.GetChild(i).transform.position;
                    if ((FirstPosition.x + CurrentMove.x) - mCenter > Distance)
                    {
                        CurrentMove.x = mCenter + Distance - FirstPosition.x;
                    }
                }
                {
                    Vector3 LastPosition = transform.GetChild(transform.childCount - 1).transform.position;
                    if ((LastPosition.x + CurrentMove.x) - mCenter < -Distance)
                    {
                        CurrentMove.x = mCenter - Distance - LastPosition.x;
                    }
                }
                Vector3 _Position = transform.GetChild(i).transform.position;
                _Position.x += CurrentMove.x;
                transform.GetChild(i).transform.position = _Position;
            }
            // Once the coasting speed is under one pixel per frame, the row is eased toward
            // putting the target card exactly at centre.
            if (Mathf.Abs(CurrentMove.x) < 1f)
            {
                mMouseMovment.x = 0;
                Vector3 CenteredPosition = transform.GetChild(0).transform.position; ;
                
                for (var i = 0; i < transform.childCount; i++)
                {
                    if (Mathf.Abs(mCenter - transform.GetChild(i).transform.position.x) < Mathf.Abs(mCenter - CenteredPosition.x))
                    {
                        CenteredPosition = transform.GetChild(i).transform.position;
                    }
                }
                // A tapped or restored target overrides the nearest card.
                if (SelectedObject != null)
                {
                    CenteredPosition = SelectedObject.transform.position;
                }
                float Adjestment = mCenter - CenteredPosition.x;

                for (var i = 0; i < transform.childCount; i++)
                {
                    Vector3 _Position = transform.GetChild(i).transform.position;
                    // Each frame closes a deltaTime*10 fraction of the remaining gap, so the row
                    // glides into place instead of jumping.
                    _Position.x = Mathf.Lerp(_Position.x, _Position.x + Adjestment, Time.deltaTime * 10);
                    transform.GetChild(i).transform.position = _Position;
                }
            }
        }
        for (var i = 0; i < transform.childCount; i++)
        {
            Vector3 _Position = transform.GetChild(i).transform.position;

            float Dif = Mathf.Abs(_Position.x - mCenter);
            float ScaleUp = 0;
            if (Dif > Distance)
            {
                ScaleUp = 0;
            }
            else
            {
                // Linear falloff. With UpScaleInc 2 and Distance 500, a card 250 pixels off centre
                // gets 1 extra, for a scale of 3; a card at centre gets 4, and one past Distance
                // gets 2.
                ScaleUp = UpScaleInc - (Dif / Distance) * UpScaleInc;
            }

            Vector3 _localScale = transform.GetChild(i).localScale;
            _localScale.x = Scale + ScaleUp;
            _localScale.y = Scale + ScaleUp;
            transform.GetChild(i).localScale = _localScale;
        }
    }
    /// <summary>
    /// Returns the card nearest the centre line; children more than 9999 pixels away are never
    /// picked, and null comes back when none qualify.
    /// </summary>
    public GameObject GetSelectedGameObject() {
        GameObject mCenteredObject = null;
        float mCenteredObjectDistance = 9999;
        for (var i = 0; i < transform.childCount; i++)
        {
            Vector3 _Position = transform.GetChild(i).transform.position;
            if (mCenteredObjectDistance > Mathf.Abs(mCenter - _Position.x))
            {
                mCenteredObjectDistance = Mathf.Abs(mCenter - _Position.x);
                mCenteredObject = transform.GetChild(i).gameObject;
            }
        }
        return mCenteredObject;
    }
    /// <summary>
    /// Returns the first child whose ground ID matches, or null.
    /// </summary>
    public GameObject GetGameObjectByID(int _ID)
    {
        for (var i = 0; i < transform.childCount; i++)
        {
            GroundSelector_GroundItemScript GroundItemScript = transform.GetChild(i).gameObject.GetComponent<GroundSelector_GroundItemScript>();
            if (GroundItemScript.GroundFactoryID == _ID)
            {
                return transform.GetChild(i).gameObject;
            }
        }
        return null;
    }
    /// <summary>
    /// Same nearest-card search as GetSelectedGameObject, but it returns the card's ground ID: 0
    /// when no child qualifies, and -1 for a placeholder.
    /// </summary>
    public int GetSelectedFactoryID()
    {
        int ReturnID = 0;
        float mCenteredObjectDistance = 9999;
        for (var i = 0; i < transform.childCount; i++)
        {
            Vector3 _Position = transform.GetChild(i).transform.position;
            if (mCenteredObjectDistance > Mathf.Abs(mCenter - _Position.x))
            {
                mCenteredObjectDistance = Mathf.Abs(mCenter - _Position.x);
                GroundSelector_GroundItemScript GroundItemScript = transform.GetChild(i).gameObject.GetComponent<GroundSelector_GroundItemScript>();
                ReturnID = GroundItemScript.GroundFactoryID;
            }
        }
        return ReturnID;
    }
    /// <summary>
    /// Returns the first child, in child order, whose rectangle contains the screen position, or
    /// null if none does.
    /// </summary>
    public GameObject GetMouseOverSelected(Vector2 _Position) {
        for (var i = 0; i < transform.childCount; i++)
        {
            RectTransform RectTran = transform.GetChild(i).gameObject.GetComponent<RectTransform>();
            bool MouseOverOnSelected = UIUtils.IsPositionOver(_Position, RectTran);
            if (MouseOverOnSelected)
            {
                return transform.GetChild(i).gameObject;
            }
            
        }
        return null;
    }
}
