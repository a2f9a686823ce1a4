using System.Xml.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles the UI behavior for the scoreboard widget that displays the remaining amount for a location victory condition.
/// </summary>
[AddComponentMenu("_Project/GameUI/ScoreboardMeter")]
public class GameUIScoreboardMeter : GameUIScoreboardBase
{
    private const float kMeterWidth = 150.0f;
    private const float kMeterPipSpace = 3.0f;

    /// <summary>
    /// The texture for the scoreboard meter.
    /// </summary>
    public UITexture ImageIcon;

    /// <summary>
    /// The prefab for the pip.
    /// </summary>
    public GameObject PrefabPip;

    /// <summary>
    /// The layout that handles the pips.
    /// </summary>
    public UIGrid LayoutPips;

    List<UISprite> _pips = new List<UISprite>();

    public class ScoreboardInitializerMeter : ScoreboardInitializer
    {
        public Color ColorPip;
        public string MeterImagePath;
        public int NumPips;

        public ScoreboardInitializerMeter(XElement xmlParent)
        {
            
            XElement xmlImage = xmlParent.Element("Image");
            if (xmlImage != null)
            {
                MeterImagePath = kScoreboardPath + xmlImage.Value;
            }

            ColorPip = new UnityEngine.Color(1f, 0.7058824f, 0.003921569f);
            XElement colorType = xmlParent.Element("ColorType");
            if (colorType != null)
            {
                switch (colorType.Value)
                {
                    case "Health":
                        ColorPip = UnityEngine.Color.green;
                        break;
                }
            }
        }
    }


    void OnDestroy()
    {
        if (ImageIcon != null)
        {
            UITextureResourceWrapper.ResourceWrapperUnload(ImageIcon);
        }
    }

    public void Initialize(WinConditionBase winCondition)
    {
    }
    public void Initialize(
        Color colorPip,
        string imagePathName,
        int numPipsMax
        )
    {
        UITextureResourceWrapper.ResourceWrapperLoad(ImageIcon, imagePathName);

        // The meter width minus one gap per pip is split evenly. For example, 10 pips gives (150 -
        // 30) / 10 = 12.
        float pipWidth = (kMeterWidth - (numPipsMax * kMeterPipSpace)) / (float)numPipsMax;
        // Old pips are destroyed first, so re-initializing replaces the meter instead of adding to
        // it.
        foreach (UISprite pip in _pips)
        {
            Destroy(pip.gameObject);
        }

        _pips.Clear();

        UISprite pipSprite = null;
        for (int i = 0; i < numPipsMax; i++)
        {
            pipSprite = NGUITools.AddChild(LayoutPips.gameObject, PrefabPip).GetComponent<UISprite>();
            if (pipSprite == null)
            {
                // A prefab without a UISprite is skipped, so _pips can hold fewer than numPipsMax
                // entries.
                continue;
            }

            // Width is truncated. For example, 7 pips gives (150 - 21) / 7 ≈ 18.43, which becomes
            // 18.
            pipSprite.width = (int)pipWidth;
            pipSprite.color = colorPip;
            // Pips start hidden; SetScore reveals them.
            pipSprite.gameObject.SetActive(false);
            pipSprite.gameObject.name = string.Format("Pip({0})", i);
            _pips.Add(pipSprite);
        }

        // The grid anchors on one side or the other depending on the sign of cellWidth, so keep the sign.
        if (LayoutPips.cellWidth < 0)
        {
            LayoutPips.cellWidth = -(pipWidth + kMeterPipSpace);
        }
        else
        {
            LayoutPips.cellWidth = pipWidth + kMeterPipSpace;
        }
        // The grid lays out the new cells on its next update rather than immediately.
        LayoutPips.repositionNow = true;
    }

    public override void SetScore(int score)
    {
        for (int i = 0; i < _pips.Count; i++)
        {
            // A score of N shows the first N pips. A score above the count shows all of them, and
            // zero or less shows none.
            _pips[i].gameObject.SetActive( (i < score) );
        }
    }
}
