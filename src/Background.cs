using UnityEngine;

/// <summary>
/// This class moves the background
/// </summary>
public class Background : MonoBehaviour {
	/// <summary>
	/// Background moving speed
	/// </summary>
	public float runSpeed;

	/// <summary>
	/// Run first!
	/// </summary>
	private void Start () {
		// Repeat wrapping lets the offset grow past 1 and still tile, so 2.3 shows the same as
		// 0.3.
		renderer.material.mainTexture.wrapMode = TextureWrapMode.Repeat;
	}
	
	/// <summary>
	/// Run for each frame
	/// </summary>
	private void Update () {
		if (!Egg.IsDead) {
			// The offset comes from total elapsed time rather than accumulating, so speed changes
			// jump the texture instead of easing.
			float offset = Time.time * runSpeed;
			renderer.material.mainTextureOffset = new Vector2(offset, 0);
		}
	}
}
