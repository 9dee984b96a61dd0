/*
 * Unity component holding three inspector-set string arrays; its Update is empty, so it does no
 * per-frame work.
 */
using System;
using UnityEngine;




[System.Serializable]
public class TimeText : MonoBehaviour
{
	

	public string[] tenFive;
	public string[] eleven;
	public string[] twelve;

	void Update(){

	}
	public virtual void Main()
	{
	}
}
