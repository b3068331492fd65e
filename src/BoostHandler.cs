/*
 * Switches the car's speed and torque caps between normal, boosted and head-start values, and
 * spends a boost reserve kept in DataHandler. Boost raises the caps and spends reserve by the
 * frame's elapsed time, going back to normal caps once the reserve is spent. HeadStartBoost sets
 * higher caps, and Update removes them after one second unless the game is over. EndBoost restores
 * the values NormalSpeed last stored, so NormalSpeed must run first.
 */
using UnityEngine;

public class BoostHandler : MonoBehaviour
{
    private float mfRemainingBoostTime;
    private float mfBoostDecreasingFactor;
    private float mfCarNormalSpeed, mfCarNormalAcc, mftime;
    private bool mbHeadStartBoost;
    CarController mScrCarControllerInstance;
    private static BoostHandler mScrBoostHandlerInstance = null;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        mScrCarControllerInstance = CarController.Inctance;
        // The reserve counts seconds of boost: one unit a second.
        mfBoostDecreasingFactor = 1f;
    }
    void Update()
    {
        if (!DataHandler.GameOver)
        {
            if (mbHeadStartBoost)
            {
                mftime += Time.deltaTime;
                // Turns the head start off and restores the caps once its timer passes one second.
                if (mftime > 1f)
                {
                    mbHeadStartBoost = false;
                    EndBoost();
                }
            }
        }
    }

    public void Boost()
    {
        // Caps are raised before the reserve is checked, so an empty reserve raises and restores
        // them in the same call.
        StartBoost();
        if (DataHandler.RemainingBoost > 0)
            DataHandler.RemainingBoost -= mfBoostDecreasingFactor * Time.deltaTime;
        else
            EndBoost();
    }
    public static BoostHandler Instance
    {
        get
        {
            return mScrBoostHandlerInstance;
        }
        set
        {
            // Later assignments are ignored, so the first BoostHandler to wake stays the instance.
            if (mScrBoostHandlerInstance == null)
            {
                mScrBoostHandlerInstance = value;
            }
        }
    }
    public void HeadStartBoost()
    {
        mbHeadStartBoost = true;
        mftime = 0f;
        mScrCarControllerInstance._MaxForwardSpeed = 170;
        mScrCarControllerInstance._MaxTorque = 90;
    }
    public void StartBoost()
    {
        mScrCarControllerInstance._MaxForwardSpeed = 120;
        mScrCarControllerInstance._MaxTorque = 65;
    }
    public void EndBoost()
    {
        mScrCarControllerInstance._MaxForwardSpeed = mfCarNormalSpeed;
        mScrCarControllerInstance._MaxTorque = mfCarNormalAcc;
    }

    public void NormalSpeed(float acc, float speed)
    {
        mfCarNormalAcc = acc;
        mfCarNormalSpeed = speed;
    }
    public float BoostRemaining
    {
        // Return remaining boost
        get
        {
            return DataHandler.RemainingBoost;
        }

        // Boost refueling manager
        set
        {
            // Adds rather than assigns: setting 5 on a reserve of 2 leaves 7.
            DataHandler.RemainingBoost += value;
        }
    }
    public void ResetBoost()
    {
        DataHandler.RemainingBoost = 0;
    }
}
