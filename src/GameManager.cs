/*
 * A single shared instance holds the user's identity strings, a start flag, a timestamp and the
 * current main scene; getMain returns null until setMain has stored one.
 */
using System;
using UnityEngine;

public class GameManager
{
	public static readonly GameManager Instance = new GameManager();
	
	public static string version = "1.0";
	public static string userNumber = string.Empty;
	public static string userName = string.Empty;
	public static string userflag = string.Empty;
	
	public bool isStart = false;
	public DateTime dayTime;
	
	private main mainScene;
	
	public void setMain(main m){
		mainScene = m;
	}
	public main getMain(){
		return mainScene;
	}
	public void storeDayTime(){
		dayTime = DateTime.Now;
	}
}
