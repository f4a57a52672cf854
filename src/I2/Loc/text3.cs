/*
 * Replaces the {PLAYER_NAME} placeholder with the fixed text Start and {LEVEL} with the player's
 * current level.
 */
using UnityEngine;
using I2.Loc;

namespace I2.Loc
{
	public class text3 : MonoBehaviour
	{
		public void OnModifyLocalization ()
		{
			Localize.MainTranslation = Localize.MainTranslation.Replace("{PLAYER_NAME}","Start");
			Localize.MainTranslation = Localize.MainTranslation.Replace("{LEVEL}",statics.userInfo.level.ToString());
		}
	}
}
