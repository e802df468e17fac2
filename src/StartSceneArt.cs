/*
 * Sizes this object's orthographic Camera so the background sprite covers the whole screen when
 * the mode is fitIn; Mode.none leaves the camera unchanged.
 */
using UnityEngine;

public class StartSceneArt : MonoBehaviour {


	public SpriteRenderer background;

	public enum Mode{none, fitIn};
	public Mode modeSplashscreen = Mode.fitIn;

	void Start () { 



			//  По ширине и высоте вычисляем размеры фонового спрайта
			if (background != null && background.sprite != null) {

				float spriteHeight = background.sprite.bounds.size.y;
				float spriteWidth = background.sprite.bounds.size.x;

				float screenWidth = Screen.width;
				float screenHeight = Screen.height;

				float halfHeight = 0.5f * spriteHeight;
				float halfWidth = 0.5f * spriteWidth;

				if (modeSplashscreen == Mode.fitIn) {
					// Считаем отношения размер спрайта к размеру экрана/
					float spriteRatio = spriteWidth / spriteHeight;
					float screenRatio = screenWidth / screenHeight;
					float orthographicSize;
					// If the screen is wider than the sprite, widths match and the top and bottom
					// are cropped. Otherwise heights match and the sides are cropped: a 20×10
					// sprite on 1920×1080 gives size 5, showing about 17.8 of its 20 width.
					if (spriteRatio < screenRatio) {
						orthographicSize = halfWidth / screenRatio;
					}else {
						orthographicSize = halfHeight;
					}
					//Меняем размер камеры.
					this.GetComponent <Camera> ().orthographicSize = orthographicSize;
				}

			}

				
	}
}
