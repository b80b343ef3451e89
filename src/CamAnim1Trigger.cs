/*
 * Each Trigger call logs anim1Index, then advances it by one.
 */
using UnityEngine;


[System.Serializable]
public class
CamAnim1Trigger : MonoBehaviour
{
	public int anim1Index;
	
	public CamAnim1Trigger():base()
	{
	}
	
	public virtual void  Trigger()
	{
		// Prints the pre-increment value, so the first call shows the starting index.
		print(anim1Index);
		anim1Index ++;
	}
	
	public virtual void  Main()
	{
	}
}
