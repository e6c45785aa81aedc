/*
 * Plain data for one card: its kind, its matching answer id, and a term or a sprite.
 */
namespace Geo
{
	public class ConfigCard
	{
		public enum Type
		{
			Name,
			Capital,
			Flag
		}

		public Type TypeValue;
		public int Answer;
		public string ValueTerm;
		public UnityEngine.Sprite ValueSprite;
	}
}
