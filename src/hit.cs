/*
 * Holds a point count that upPoint raises by one.
 */
using UnityEngine;

public class hit : MonoBehaviour
{
	public main mn;
	
	public int point = 0;
	
	public void upPoint () {
		point++;
	}
}
