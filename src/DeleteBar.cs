/*
 * Tracks whether the pointer is over this UI element and tints its Image every frame: stronger red
 * (alpha 180) while hovered, faint red (alpha 80) otherwise. Other scripts can read isOver.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DeleteBar : MonoBehaviour, IPointerEnterHandler,IPointerExitHandler {

	public bool isOver = false;

	Color overColor = new Color32 (255,60,60,180);
	Color notOverColor = new Color32 (255,60,60,80);

	public void OnPointerEnter (PointerEventData eventData)
	{
		Debug.Log("Mouse enter delete bar");
		isOver = true;
	}
	
	public void OnPointerExit (PointerEventData eventData)
	{
		Debug.Log("Mouse exit delete bar");
		isOver = false;

	}
	
	void Update(){
		if (isOver) {
			GetComponent<Image>().color = overColor;
		}else{
			GetComponent<Image>().color = notOverColor;
		}
	}
}
