using UnityEngine;

public class CameraBuildingMovement : MonoBehaviour {

    Vector3 mStartPos;
    Quaternion mStartRot;

    public bool P_PauseInput { set; get; }

    //Speed
    float mMoveSpeed= 10f;            // Constantly multiplies velocity with movespeed.
    float mAccelerationSpeed= 1f;     // Adds to velocity by accelerationSpeed when a button is pressed.

    float mScrollSpeed= 5f;           // Scrollwheel.

    //Drag
    float mYDrag= 0.1f;               // Vertical velocity drag. Stops the Y velocity in this percentage every physics update.
    float mDrag= 0.1f;                // Horizontal velocity drag. Stops the XZ velocity in this percentage every physics update.

    //Scale and Velocity
    float mScaleSpeedByY = 2f;        // Scales the speed/input with the height (to make it feel like the speed is constant when the height scale is different)
    Vector3 mMaxVelocity= new Vector3(4, 7, 4);
    
    //Input
    Vector3 mInput= Vector3.zero;

    //Bounds
    Bounds mBounds= new Bounds(new Vector3(0, 30, -20), new Vector3(100, 49, 160));
    float mReturnToBoundsVel= 50f;    // How fast should we interpolate back to bounds. Speed you come back in.

    Vector3 mVelocity = new Vector3(0, 0, 0);

    float mBoundSpeedYScalePower= 0.5f;     // How much the height scales the velocity going back to the bounds. 0 would not scale, 1 would fully scale. 0.5 has proven a very healthy amount to feel consistent.

    public Vector3 P_Velocity
    {
        get { return mVelocity; }
        set { mVelocity = value; }
    }

    /// <summary>
    /// Fixed 45 degree downward tilt, set before Start so the recorded start rotation includes it.
    /// </summary>
    void Awake () {
        transform.eulerAngles = new Vector3(45, 0, 0);
    }
    
    void Start()
    {
        mStartPos = transform.position;
        mStartRot = transform.rotation;
    }

    void OnEnable()
    {
        mVelocity = Vector3.zero;
    }

    //Scales the values by the y position to maintain smooth velocity feel even at different heights.
    float ScaleByY(float exponent= 1)
    {
        // Height is floored at 5 so speed never drops toward zero near the ground. At y 30 with
        // exponent 1 this gives 30 * 2 * 0.01 = 0.6; with exponent 0.5 it gives about 5.48 * 0.02
        // = 0.11.
        float valueToScale = Mathf.Pow(Mathf.Max(transform.position.y, 5), exponent) * mScaleSpeedByY * .01f;
        return valueToScale;
    }

    bool CheckBounds()
    {
        return mBounds.Contains(transform.position);
    }

    void LerpToBounds()
    {
        //Get closest point to us on bounds and lerp to it
        Vector3 boundsPoint= mBounds.ClosestPoint(transform.position);
        Vector3 newPos= new Vector3();

        //Lerp XZ at the same velocity
        newPos= Vector3.Lerp(transform.position, boundsPoint, Time.fixedDeltaTime * mReturnToBoundsVel * ScaleByY(mBoundSpeedYScalePower));

        //Lerp Y at a constant speed
        newPos.y= Mathf.Lerp(transform.position.y, boundsPoint.y, Time.fixedDeltaTime * mReturnToBoundsVel * .2f);

        transform.position= newPos;
    }

    void CheckInput() 
    {
        // Input is ignored while a Lerper is moving the camera, so key presses cannot fight a
        // scripted move.
        Lerper lerper= GetComponent<Lerper>();
        if (lerper != null && lerper.P_MovingPosition) {
            return;
        }

        if (P_PauseInput) {
            return;
        }

        //Up and Down
        if (Input.mousePosition.y / Screen.height > 0.99 || Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
        {
            mInput.z = 1;
        }

        if (Input.mousePosition.y / Screen.height < 0.01 || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
        {
            mInput.z = -1;
        }

        //Left and Right
        if (Input.mousePosition.x / Screen.width > 0.99 || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            mInput.x = 1;
        }

        if (Input.mousePosition.x / Screen.width < 0.01 || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            mInput.x = -1;
        }

        //Scroll Wheel
        if (Input.GetKey(KeyCode.Minus) || Input.GetKey(KeyCode.KeypadMinus)) {
            mInput.y = -0.5f;
        }

        if (Input.GetKey(KeyCode.Plus) || Input.GetKey(KeyCode.KeypadPlus)) {
            mInput.y = 0.5f;
        }

        // Scroll is checked after the plus and minus keys and overwrites them in the same frame.
        // Scrolling forward moves down, which zooms in.
        if (Input.GetAxisRaw("Mouse ScrollWheel") > 0) //forward
        {
            mInput.y = -2;
        }

        if (Input.GetAxisRaw("Mouse ScrollWheel") < 0) //backwards
        {
            mInput.y = 2;
        }

    }

    void ApplyInput()
    {
        float z= mInput.z; 
        float y= mInput.y;
        float x= mInput.x;

        z*= ScaleByY();
        x*= ScaleByY();   //Gives the acceleration of x and z the same speed feel as we get by moving in y

        // Outside the bounds, input that pushes further out is limited: below the floor only a
        // small downward value of -0.2 is kept, and above the ceiling upward input is capped at 1.
        if (CheckBounds() == false)
        {

            if (mBounds.min.y >= transform.position.y)
            {
                y= Mathf.Max(-0.2f, y);
            }

            if (mBounds.max.y <= transform.position.y)
            {
                y= Mathf.Min(1, y);
            }

        }

        //Cancel opposing vertical velocity when the vertical input changes direction
        if (y > 0) {
            mVelocity.y= Mathf.Max(mVelocity.y, 0);
        }

        if (y < 0) {
            mVelocity.y= Mathf.Min(mVelocity.y, 0);
        }

        //Accelerate based on input
        Vector3 forward= Vector3.forward * z;
        Vector3 right= Vector3.right * x;
        Vector3 up= Vector3.up  * y;
        Vector3 localMove= forward + right + up;
        mVelocity += localMove * mAccelerationSpeed;

        // Input is cleared every physics step, so Update must set it again each frame. If several
        // FixedUpdates run in one frame, only the first one gets that input.
        mInput.x= 0;
        mInput.y= 0;
        mInput.z= 0;
        
    }

    void ApplyVelocity()
    {
        Vector3 applyVelocity= mVelocity;

        // Clamp01 only guards against a fixed step above one second. At the default 0.02 step and
        // max X velocity 4, that moves 4 * 0.02 * 10 = 0.8 units per step.
        applyVelocity = applyVelocity * Mathf.Clamp01(Time.fixedDeltaTime) * mMoveSpeed;

        transform.Translate(applyVelocity, Space.World);
    }

    void ClampVelocity()
    {
        mVelocity.x= Mathf.Clamp(mVelocity.x, -mMaxVelocity.x, mMaxVelocity.x);
        mVelocity.y= Mathf.Clamp(mVelocity.y, -mMaxVelocity.y, mMaxVelocity.y);
        mVelocity.z= Mathf.Clamp(mVelocity.z, -mMaxVelocity.z, mMaxVelocity.z);
    }

    void Drag()
    {
        //Drag
        float y= mVelocity.y;
        // The whole vector is damped, then Y is restored and damped by its own factor, so the two
        // drags can be tuned apart.
        mVelocity *= 1 - mDrag;
        mVelocity.y= y * (1 - mYDrag);
    }

    /// <summary>
    /// Order matters: input first, then the return to bounds, then the clamp and move, and drag
    /// last so the next step starts from damped velocity.
    /// </summary>
    void FixedUpdate()
    {
        ApplyInput();

        if (!CheckBounds())
        {
            LerpToBounds();
        }
        
        ClampVelocity();
        ApplyVelocity();

        Drag();
    }
    
    void Update () {

        CheckInput();

    }

}
