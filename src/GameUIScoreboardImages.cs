using System.Xml.Linq;

/// <summary>
/// Image scoreboards (Image3, Image4, Image5); only their initializer is part of this version.
/// </summary>
public abstract class GameUIScoreboardImages : GameUIScoreboardBase
{
	public class ScoreboardInitializerImages : ScoreboardInitializer
	{
		public string ImagePath;

		public ScoreboardInitializerImages(XElement xmlParent)
		{
			XElement xmlImage = xmlParent.Element("Image");
			if (xmlImage != null)
			{
				ImagePath = kScoreboardPath + xmlImage.Value;
			}
		}
	}
}
