/*
 * Turns a win condition's Scoreboard XML into a typed initializer for the concrete scoreboard
 * widgets. The type attribute is mapped to an enum, and a matching initializer subclass is built;
 * the three image types share one subclass. The enum value is stored on the initializer after
 * construction. Subclasses supply SetScore, which a coroutine wrapper calls before waiting one
 * frame.
 */
using System.Xml.Linq;
using System.Collections;
using UnityEngine;

/// <summary>
/// Handles the UI behavior for the scoreboard widget that displays the remaining amount for a location victory condition.
/// </summary>
public abstract class GameUIScoreboardBase : MonoBehaviour
{
    public enum ScoreboardType
    {
        Invalid,
        Image3,
        Image4,
        Image5,
        Meter,
    }

    /// <summary>
    /// This path prefix is static and public, and the XML readers in other classes prepend it to
    /// image names.
    /// </summary>
    public static string kScoreboardPath = "Scoreboard/";

    public class ScoreboardInitializer
    {
        public GameUIScoreboardBase.ScoreboardType Type;
    }


    public IEnumerator CorotuineAnimateSetScore(int score)
    {
        SetScore(score);
        // Yields once so the caller resumes on the next frame after the score is applied.
        yield return null;
    }

    public abstract void SetScore(int score);

    public static GameUIScoreboardBase.ScoreboardType GetScoreboardTypeFromString(string scoreboardTypeString)
    {
        // The match is exact and case-sensitive; any other string, and null, gives Invalid.
        switch (scoreboardTypeString)
        {
            case "Meter":
                return GameUIScoreboardBase.ScoreboardType.Meter;
            case "Image3":
                return GameUIScoreboardBase.ScoreboardType.Image3;
            case "Image4":
                return GameUIScoreboardBase.ScoreboardType.Image4;
            case "Image5":
                return GameUIScoreboardBase.ScoreboardType.Image5;
            default:
                return GameUIScoreboardBase.ScoreboardType.Invalid;
        }
    }

    public static ScoreboardInitializer GetInitializerForScoreboard(XElement xmlWinCondition)
    {
        // Returns null when the element, its Scoreboard child or the type attribute is missing, or
        // when the type is Invalid.
        ScoreboardInitializer initializer = null;

        if(xmlWinCondition == null)
        {
            return initializer;
        }

        XElement xmlScoreboard = xmlWinCondition.Element("Scoreboard");
        if(xmlScoreboard == null)
        {
            return initializer;
        }

        XAttribute xmlScoreboardType = xmlScoreboard.Attribute("type");
        if(xmlScoreboardType == null)
        {
            return initializer;
        }

        ScoreboardType scoreboardType = GetScoreboardTypeFromString(xmlScoreboardType.Value);
        switch(scoreboardType)
        {
            case GameUIScoreboardBase.ScoreboardType.Meter:
                initializer = new GameUIScoreboardMeter.ScoreboardInitializerMeter(xmlScoreboard);
                break;
            case GameUIScoreboardBase.ScoreboardType.Image3:
            case GameUIScoreboardBase.ScoreboardType.Image4:
            case GameUIScoreboardBase.ScoreboardType.Image5:
                initializer = new GameUIScoreboardImages.ScoreboardInitializerImages(xmlScoreboard);
                break;
            default:
                // early out.
                break;
        }

        // The subclass constructors only read XML, so Type is set here after construction.
        if (initializer != null)
        {
            initializer.Type = scoreboardType;
        }

        return initializer;
    }
}
