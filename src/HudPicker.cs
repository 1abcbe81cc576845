/*
 * On enable, chooses a HUD layout from the screen's width-to-height ratio, scaled by 100. It
 * activates the one object whose range contains that value and never deactivates the others.
 */
using UnityEngine;

public class HudPicker : MonoBehaviour
{
		int sHeight;
		int sWidth;

		public GameObject Wide_3x2;
		public GameObject Tall_2x3;
		public GameObject Wide_4x3;
		public GameObject Tall_3x4;
		public GameObject Wide_16x9;
		public GameObject Tall_9x16;
	
		public UILabel ratioNotification;

		void OnEnable ()
		{
				sHeight = Screen.height;
				sWidth = Screen.width;
				SetOriginResolution (sHeight, sWidth);
		}

		void Start ()
		{

		}

		void SetOriginResolution(int height, int width)
		{
				// Multiplying by 100f first keeps the division in floating point. For example,
				// 1920x1080 gives 177.8, which is past 151 and picks the 16x9 layout, while
				// 1024x768 gives 133.3 and picks 4x3.
				float ratio = 100f*width/height;
				Debug.Log(ratio);
				if(ratio < 60)
				{
						Tall_9x16.SetActiveRecursively(true);
				}
				else if(ratio < 71f )
				{
						Tall_2x3.SetActiveRecursively(true);
				}
				else if(ratio < 81f )
				{
						Tall_3x4.SetActiveRecursively(true);
				}
				else if(ratio < 141f )
				{
						Wide_4x3.SetActiveRecursively(true);
				}
				else if(ratio < 151f )
				{
						Wide_3x2.SetActiveRecursively(true);
				}								
				else
				{
						Wide_16x9.SetActiveRecursively(true);
				}
		}
}
