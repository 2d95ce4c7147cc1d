/*
 * While IsExamining is on, samples a small block of each rendered frame after rendering and caches
 * whether its average colour is exactly black. Other code reads the result through IsBlack, which
 * keeps its last value once examining stops.
 */
using UnityEngine;

public class ExamineCamera : MonoBehaviour
{
    Texture2D mTexture;
    Rect mArea;

    bool mIsExamining;
    bool mCachedIsBlack;

    void Awake()
    {
        // The 4x4 sample sits a quarter of the way across and up the screen size read at Awake,
        // measured from the bottom-left origin that ReadPixels uses.
        mArea = new Rect(Screen.width * 0.25f, Screen.height * 0.25f, 4, 4);
        mTexture = new Texture2D((int)mArea.width, (int)mArea.height);
    }

    public bool IsExamining
    {
        get { return mIsExamining;  }
        set { mIsExamining = value;  }
    }

    public bool IsBlack
    {
        get { return mCachedIsBlack; }
    }

    void OnPostRender()
    {
        if (mIsExamining)
        {
            mCachedIsBlack = false;
            mTexture.ReadPixels( mArea, 0, 0);
            mTexture.Apply();
            Color averageColor = new Color(0, 0, 0, 0);
            Color[] pixels = mTexture.GetPixels();
            for (int i = 0; i < pixels.Length; i++)
            {
                averageColor += pixels[i];
            }
            averageColor /= pixels.Length;

            mCachedIsBlack = averageColor == Color.black;
        }
    }

    void OnDestroy()
    {
        DestroyImmediate(mTexture);
    }
}
