/*
 * Builds and drives a pip-style scoreboard from win-condition settings. The nested data class
 * reads an optional Scoreboard XML element into icon paths, a pip color and a local-player-only
 * flag. Initialize loads the icons, works out the first visible pip and the pip tween's end
 * position, and stores both in shared fields. The show and hide coroutines and SetScore then read
 * those fields, so Initialize has to run before any of them.
 */
using System.Xml.Linq;
using System.Collections;
using UnityEngine;

/// <summary>
/// Handles the UI behavior for the scoreboard widget that displays the remaining amount for a location victory condition.
/// </summary>
[AddComponentMenu("_Project/GameUI/Scoreboard")]
public class GameUIScoreboard : MonoBehaviour
{
    private const float kHiddenX = 29f;
    /// <summary>
    /// For one pip the tween ends at kFirstX, and each extra pip moves that end point right by
    /// kPipOffsetX.
    /// </summary>
    private const float kFirstX = 58f;
    private const float kPipOffsetX = 19f;
    /// <summary>
    /// Visible pips fill the end of the Pips array, so that array must hold at least kMaxPips
    /// sprites.
    /// </summary>
    private const int kMaxPips = 10;
    private const string kScoreboardImagesPath = "Scoreboard/";
    private const string kScoreboardDeathmatchIcon = kScoreboardImagesPath + "objective_deathmatch";

    /// <summary>
    /// The texture for the land that is going to be captured.
    /// </summary>
    public UITexture TextureIcon;

    /// <summary>
    /// The texture for the alternate land that is going to be captured.
    /// </summary>
    public UITexture TextureIconAlt;

    /// <summary>
    /// Run when you have to hide or show the scoreboard.
    /// </summary>
    public TweenPosition TweenPips;

    /// <summary>
    /// The pips of the scoreboard.
    /// </summary>
    public UISprite[] Pips;

    /// <summary>
    /// The label for the score.
    /// </summary>
    public UILabel LblScore;   

    /// <summary>
    /// Unfilled pips are drawn as half-transparent black.
    /// </summary>
    private Color _inactiveColor = new Color(0f,0f,0f,.5f);
    private Color _activeColor;
    /// <summary>
    /// Index of the first visible pip in Pips; -1 means no pips are shown.
    /// </summary>
    private int _startPipIndex;

    public class ScoreboardData
    {
        public ScoreboardData(XElement xmlWinConditionParent)
        {
            XElement xmlScoreboardDefinition = xmlWinConditionParent.Element("Scoreboard");
            // no scoreboard definition, use the default
            if (xmlScoreboardDefinition == null)
            {
                // With no Scoreboard element, the icon falls back to the deathmatch image and pips
                // are white.
                ScoreboardImageName = kScoreboardDeathmatchIcon;
                ColorActivePip = UnityEngine.Color.white;

                return;
            }

            XElement scoreboardImage = xmlScoreboardDefinition.Element("Image");
            if (scoreboardImage != null)
            {
                // With no Image element the name stays null, and Initialize then skips loading the
                // main icon.
                ScoreboardImageName = GameUIScoreboardBase.kScoreboardPath + scoreboardImage.Value;
            }

            XElement showPipsForLocalPlayerOnly = xmlScoreboardDefinition.Element("ShowPipsForLocalPlayerOnly");
            if (showPipsForLocalPlayerOnly != null)
            {
                // The element only has to be present; its value is ignored.
                ShowScorePipsForLocalPlayerOnly = true;
            }

            XElement scoreboardAltImage = xmlScoreboardDefinition.Element("AltImage");
            if (scoreboardAltImage != null)
            {
                ScoreboardAltImageName = GameUIScoreboardBase.kScoreboardPath + scoreboardAltImage.Value;
            }

            // This is the default active color, and a ColorType of "Health" swaps it for green;
            // any other ColorType value keeps the default.
            ColorActivePip = new UnityEngine.Color(1f, 0.7058824f, 0.003921569f);
            XElement colorType = xmlScoreboardDefinition.Element("ColorType");
            if (colorType != null)
            {
                switch (colorType.Value)
                {
                    case "Health":
                        ColorActivePip = UnityEngine.Color.green;
                        break;
                }
            }
        }

        public UnityEngine.Color ColorActivePip;
        public string ScoreboardImageName;
        public string ScoreboardAltImageName;
        public bool   ShowScorePipsForLocalPlayerOnly;
        /// <summary>
        /// Nothing in the constructor sets this, so it stays -1 and Initialize treats that as no
        /// pips.
        /// </summary>
        public int NumPips = -1;
    }


    void OnDestroy()
    {
        if (TextureIcon != null)
        {
            UITextureResourceWrapper.ResourceWrapperUnload(TextureIcon);
        }

        if (TextureIconAlt != null)
        {
            UITextureResourceWrapper.ResourceWrapperUnload(TextureIconAlt);
        }
    }

    public void Initialize(WinConditionBase winCondition)
    {
        ScoreboardData scoreboardData = winCondition.ScoreboardData;
        
        if (scoreboardData == null)
        {
            // Without scoreboard data, pips are gray, the deathmatch icon is used, no pips show,
            // and no score is set.
            Initialize(UnityEngine.Color.gray, kScoreboardDeathmatchIcon, -1, string.Empty, false);
        }
        else
        {
            // The hide flag is true only when pips are limited to the local player and this win
            // condition belongs to someone else.
            Initialize(scoreboardData.ColorActivePip, scoreboardData.ScoreboardImageName, scoreboardData.NumPips, scoreboardData.ScoreboardAltImageName, scoreboardData.ShowScorePipsForLocalPlayerOnly && (GameController.Instance.LocalPlayer != winCondition.Player));
            // This runs after Initialize so _startPipIndex is already set.
            SetScore(winCondition.Player.Data.Score);
        }
    }

    public void Initialize(
        Color colorPip,
        string imagePathName,
        int numPips,
        string altImagePathName, 
        bool hideScoreboard = false)
    {
        if (!string.IsNullOrEmpty(imagePathName))
        {
            UITextureResourceWrapper.ResourceWrapperLoad(TextureIcon, imagePathName);
        }

        if (!string.IsNullOrEmpty(altImagePathName))
        {
            // The alternate icon is shown only when a path is given; otherwise its object is
            // turned off.
            TextureIconAlt.gameObject.SetActive(true);
            UITextureResourceWrapper.ResourceWrapperLoad(TextureIconAlt, altImagePathName);
        }
        else
        {
            TextureIconAlt.gameObject.SetActive(false);
        }

        // The index is reset on every call so no setting from an earlier call survives; when
        // hideScoreboard is true it stays -1.
        _startPipIndex = -1;
        if (!hideScoreboard)
        {
            _activeColor = colorPip;
            // Only counts from 1 to kMaxPips get pips. For example, 4 pips give a start index of 6
            // and a tween end x of 58 + 3 * 19 = 115.
            if (numPips > 0 && numPips <= kMaxPips)
            {
                _startPipIndex = kMaxPips - numPips;
                // The y and z of the tween's start are kept, and only x changes.
                Vector3 pipPosTo = TweenPips.from;
                pipPosTo.x = kFirstX + (numPips - 1) * kPipOffsetX;
                TweenPips.to = pipPosTo;
            }
            else
            {
                TweenPips.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the scoreboard with an animation.
    /// </summary>
    public IEnumerator CoroutineShowScoreboard()
    {
        // The pip tween is played forward only when pips are configured.
        if (_startPipIndex >= 0)
        {
            TweenPips.gameObject.SetActive(true);
            yield return StartCoroutine(FENVIBEXTools.CoroutinePlayForward(TweenPips));
        }

        PersistentGameObject.EnsureTweenCompletion(TweenPips);
    }

    /// <summary>
    /// Hides the scoreboard with an animation.
    /// </summary>
    public IEnumerator CoroutineHideScoreboard()
    {
        if (_startPipIndex >= 0)
        {
            // The tween is reversed first, and the pips are switched off once it ends.
            yield return StartCoroutine(FENVIBEXTools.CoroutinePlayReverse(TweenPips));
            TweenPips.gameObject.SetActive(false);
        }

        PersistentGameObject.EnsureTweenCompletion(TweenPips);
    }

    public void ShowScoreboardLabelWithValue(int count)
    {
        // The label is switched on the first time it gets a value.
        if (!LblScore.gameObject.activeInHierarchy) LblScore.gameObject.SetActive(true);
        LblScore.text = count.ToString();
    }

    /// <summary>
    /// Sets the current score on the scoreboard (number of active pips).
    /// </summary>
    public void SetScore(int newScore)
    {
        if (_startPipIndex < 0)
        {
            return;
        }

        for (int i = _startPipIndex; i < kMaxPips; i++)
        {
            // Pips are counted from _startPipIndex. With a start of 6 and a score of 2, pips 6 and
            // 7 are active and pips 8 and 9 are inactive.
            Pips[i].color = (i - _startPipIndex < newScore) ? _activeColor : _inactiveColor;
        }
    }
}
