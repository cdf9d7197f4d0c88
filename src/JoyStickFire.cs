/*
 * Drives a horizontal-only on-screen stick: pointer presses and drags are turned into a value from
 * -1 to 1 stored in inputVector, and the knob image in the first child follows it. Releasing the
 * pointer zeroes both. Horizontal returns the stick value, or the keyboard axis while the stick is
 * at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class JoyStickFire : MonoBehaviour,IDragHandler, IPointerUpHandler, IPointerDownHandler
{
	private Image bgImg;
	private Image joyStick;
	private Vector3 inputVector;
	
	// Use this for initialization
	void Start () {
		
		bgImg = GetComponent<Image>();
		joyStick = transform.GetChild (0).GetComponent<Image>();
		
	}
	
	public virtual void OnDrag(PointerEventData ped)
	{
		Vector2 pos ;
		if(RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform,ped.position,ped.pressEventCamera,out pos))
		{
			
			// Scales x to a fraction of the background width, then doubles it. With a width of 300
			// and a local x of 75, the value is 0.25, doubled to 0.5. A local x of 200 gives 1.33,
			// which is clamped to 1.
			pos.x = (pos.x / bgImg.rectTransform.sizeDelta.x);
			inputVector = new Vector3( pos.x*2 , 0 ,0);
			inputVector =(inputVector.magnitude >1.0f) ?  inputVector.normalized : inputVector;
			// The knob moves by x times a third of the width, 50 units in the 0.5 example. Its y
			// uses inputVector.z, which is always 0 here.
			joyStick.rectTransform.anchoredPosition =new Vector3(inputVector.x * (bgImg.rectTransform.sizeDelta.x/3),inputVector.z * (bgImg.rectTransform.sizeDelta.y)/3);
		}
	}
	public virtual void OnPointerDown(PointerEventData ped)
	{
		OnDrag(ped);
	}
	public virtual void OnPointerUp(PointerEventData ped)
	{
		inputVector = Vector3.zero;
		joyStick.rectTransform.anchoredPosition = Vector3.zero;
	}
	
	public float Horizontal()
	{
		// A stick value of exactly 0, as after release, hands control to the "Horizontal" input
		// axis.
		if(inputVector.x != 0)
		{
			return inputVector.x;
		}else
			return Input.GetAxis ("Horizontal");
	}
}
