using UnityEngine;

public class CameraAspectRatio : MonoBehaviour {

		void Start() {
			// set the desired aspect ratio
			var targetaspect = 16.0f / 9.0f;

			// determine the game window's current aspect ratio
			var windowaspect = (float)Screen.width / (float)Screen.height;

			// current viewport height should be scaled by this amount
			var scaleheight = windowaspect / targetaspect;

			// obtain camera component so we can modify its viewport
			Camera camera = GetComponent<Camera>();

			// if scaled height is less than current height, add letterbox
			if (scaleheight < 1.0f) {  
				// For a 4:3 window scaleheight is 0.75, giving viewport height 0.75 and y offset
				// 0.125.
				Rect rect = camera.rect;

				rect.width = 1.0f;
				rect.height = scaleheight;
				rect.x = 0;
				rect.y = (1.0f - scaleheight) / 2.0f;

				camera.rect = rect;
			}
			else // add pillarbox
			{
				// For a 2:1 window scaleheight is 1.125, giving width about 0.889 and x about
				// 0.056.
				float scalewidth = 1.0f / scaleheight;

				Rect rect = camera.rect;

				rect.width = scalewidth;
				rect.height = 1.0f;
				rect.x = (1.0f - scalewidth) / 2.0f;
				rect.y = 0;

				camera.rect = rect;
			}
		}
}
