/*
 * Scrolls a ScrollRect with the right stick each frame, using the axes of player 0 or of any
 * player. By default it scrolls only while the pointer is over it, which the enter and exit
 * handlers track.
 */
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RightStickScroll : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
{
	private void OnValidate()
	{
		if (this.scrollRect == null)
		{
			this.scrollRect = base.GetComponent<ScrollRect>();
		}
		if (this.rt == null && this.scrollRect != null)
		{
			this.rt = (RectTransform)this.scrollRect.transform;
		}
	}

	private void Start()
	{
		this.player = ReInput.players.GetPlayer(0);
	}

	private void Update()
	{
		float num = this.anyPlayerControl ? MyExtensions.GetAnyPlayerAxis("RightStickX") : this.player.GetAxis("RightStickX");
		float num2 = this.anyPlayerControl ? MyExtensions.GetAnyPlayerAxis("RightStickY") : this.player.GetAxis("RightStickY");
		// With cursorActivated off, the stick scrolls wherever the pointer is.
		if (this.cursorActivated && !this.cursorOver)
		{
			return;
		}
		// unscaledTime keeps scrolling going at zero time scale.
		float num3 = this.unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
		if (this.scrollRect.horizontal)
		{
			float width = this.rt.rect.width;
			ScrollRect scrollRect = this.scrollRect;
			// Speed in rect units per second is converted to normalized units: axis 1, a 0.016 s
			// frame, speed 100 and width 800 move 0.002.
			scrollRect.horizontalNormalizedPosition += num * num3 * this.speed / width;
		}
		if (this.scrollRect.vertical)
		{
			float height = this.rt.rect.height;
			ScrollRect scrollRect2 = this.scrollRect;
			scrollRect2.verticalNormalizedPosition += num2 * num3 * this.speed / height;
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		this.cursorOver = true;
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		this.cursorOver = false;
	}

	public ScrollRect scrollRect;

	public RectTransform rt;

	public float speed = 100f;

	public bool cursorActivated = true;

	public bool unscaledTime;

	public bool anyPlayerControl;

	private Player player;

	private bool cursorOver;
}
