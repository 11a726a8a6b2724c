// Stand-in for the Play Games plugin's achievement data (not the plugin's code): what PlayGamesPlatform keeps for
// an achievement id. The properties can be set, so a test may give a kept achievement a name or description.
namespace GooglePlayGames.BasicApi
{
	public class Achievement
	{
		internal double m_Progress;

		public string Name { get; set; }

		public string Description { get; set; }

		public bool IsRevealed { get; set; }

		public bool IsUnlocked { get; set; }
	}
}
