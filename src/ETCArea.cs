/*
 * Shows or hides this UI area's Image on Awake according to show, and can snap the area into one
 * corner quadrant of its parent. ApplyPreset reads the parent RectTransform's size and sets this
 * rect's size to half the parent's width and height. It then pins both anchors to the chosen
 * corner and offsets the rect by half its sizeDelta toward the parent's centre, so the rect sits
 * flush in that corner. The preset Choose matches no case and leaves the rect unchanged.
 */
using UnityEngine;

[System.Serializable]
public class ETCArea : MonoBehaviour
{
	public bool show;
	/// <summary>
	/// Area of pre defined areas
	/// </summary>
	public enum AreaPreset { Choose, TopLeft, TopRight, BottomLeft, BottomRight };

	/// <summary>
	/// Gives show its default; values saved in the scene or Inspector are applied after
	/// construction and can replace it.
	/// </summary>
	public ETCArea()
	{
		show = true;
	}

	public void Awake()
	{
		// Requires an Image on the same GameObject; only the Image's rendering is toggled, the
		// object stays active.
		GetComponent<UnityEngine.UI.Image>().enabled = show;
	}

	public void ApplyPreset(AreaPreset preset)
	{
		// Precondition: the parent must carry a RectTransform, otherwise canvasRT is null and the
		// rect reads fail.
		RectTransform canvasRT = transform.parent.GetComponent<RectTransform>();
		switch (preset)
		{
			case AreaPreset.TopRight:
				this.rectTransform().anchoredPosition = new Vector2(canvasRT.rect.width / 4, canvasRT.rect.height / 4);
				this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, canvasRT.rect.width / 2);
				this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, canvasRT.rect.height / 2);
				this.rectTransform().anchorMin = new Vector2(1, 1);
				this.rectTransform().anchorMax = new Vector2(1, 1);
				// With anchors now a single point, sizeDelta is the rect's size; a 400x300
				// sizeDelta and centred pivot give (-200,-150), putting the rect's top-right
				// corner on the parent's.
				this.rectTransform().anchoredPosition = new Vector2(-this.rectTransform().sizeDelta.x / 2, -this.rectTransform().sizeDelta.y / 2);
				break;

			case AreaPreset.TopLeft:
				this.rectTransform().anchoredPosition = new Vector2(-canvasRT.rect.width / 4, canvasRT.rect.height / 4);
				this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, canvasRT.rect.width / 2);
				this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, canvasRT.rect.height / 2);
				this.rectTransform().anchorMin = new Vector2(0, 1);
				this.rectTransform().anchorMax = new Vector2(0, 1);
				// Mirrors the top-right case on x: the anchor is on the left edge, so the x offset
				// is positive.
				this.rectTransform().anchoredPosition = new Vector2(this.rectTransform().sizeDelta.x / 2, -this.rectTransform().sizeDelta.y / 2);
				break;

			case AreaPreset.BottomRight:
				this.rectTransform().anchoredPosition = new Vector2(canvasRT.rect.width / 4, -canvasRT.rect.height / 4);
				this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, canvasRT.rect.width / 2);
				this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, canvasRT.rect.height / 2);
				this.rectTransform().anchorMin = new Vector2(1, 0);
				this.rectTransform().anchorMax = new Vector2(1, 0);
				// Bottom anchor, so the y offset is positive to move the rect up into the parent.
				this.rectTransform().anchoredPosition = new Vector2(-this.rectTransform().sizeDelta.x / 2, this.rectTransform().sizeDelta.y / 2);
				break;

			case AreaPreset.BottomLeft:
				this.rectTransform().anchoredPosition = new Vector2(-canvasRT.rect.width / 4, -canvasRT.rect.height / 4);
				this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, canvasRT.rect.width / 2);
				this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, canvasRT.rect.height / 2);
				this.rectTransform().anchorMin = new Vector2(0, 0);
				this.rectTransform().anchorMax = new Vector2(0, 0);
				this.rectTransform().anchoredPosition = new Vector2(this.rectTransform().sizeDelta.x / 2, this.rectTransform().sizeDelta.y / 2);
				break;
		}
	}
}
