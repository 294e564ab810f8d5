using UnityEngine;

/// <summary>
/// A floating text or icon over a plant or a money bag: once its duration is set it rises for that
/// long and is then destroyed.
/// </summary>
public class PVZ_hitTextCtrl : pvz_monobase
{
	public float duration;
	public UILabel label;
	public UISprite ico;
	/// <summary>
	/// How far it rises over its duration.
	/// </summary>
	public float riseHeight = 60f;

	private float elapsed;

	/// <summary>
	/// type 1 is an income (drawn yellow); other types keep the layout's colour.
	/// </summary>
	public void ShowNum(string text, int type)
	{
		label.text = text;
		if (type == 1)
		{
			label.color = Color.yellow;
		}
	}

	void Update()
	{
		if (duration <= 0f)
		{
			return;
		}
		elapsed += Time.deltaTime;
		transform.localPosition += Vector3.up * (riseHeight * Time.deltaTime / duration);
		if (elapsed >= duration)
		{
			Destroy(gameObject);
		}
	}
}
