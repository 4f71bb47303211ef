/*
 * Records which star type the player picks. Each button handler sets starType and then done: 1 to
 * 5 for the stars, or 0 for cancel. done stays false until a choice is made, and the dialog does
 * not close itself.
 */
using UnityEngine;

using NorneFen;
using NorneFen.UI;
namespace PopStarArcade {
public class UIDlgSelectPainter : UIDialogBase
{
    private bool mDone;
    private int mStarType;

    public bool done
    {
        get { return mDone; }
    }

    public int starType
    {
        get { return mStarType; }
    }

    protected override void Start()
    {
        base.Start();	
    }

    public void OnCanceled()
    {
        mStarType = 0;
        mDone = true;
    }

    public void OnStar1()
    {
        mStarType = 1;
        mDone = true;
    }

    public void OnStar2()
    {
        mStarType = 2;
        mDone = true;
    }

    public void OnStar3()
    {
        mStarType = 3;
        mDone = true;
    }

    public void OnStar4()
    {
        mStarType = 4;
        mDone = true;
    }

    public void OnStar5()
    {
        mStarType = 5;
        mDone = true;
    }
}
}
