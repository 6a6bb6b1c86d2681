/*
 * Runs a four-day login bonus. Each day's unlock time is stored in PlayerPrefs as text, a
 * coroutine ticks once a second to show countdowns and mark days ready, and giveDailyBonus pays
 * out and updates the menu. Awake allocates the arrays before checkTimeSpan loads or creates the
 * schedule and starts the coroutine, so that order must hold. Days run from 1 to 4; slot 0 of
 * every array is left unused, and the static arrays are shared by all instances.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;


public class dailyBonus : MonoBehaviour 
{

	/////////////////////////////////////
	//this script handles daily bonus
	////////////////////////////////////
	public AudioClip dailyBonusSound;
	public Text[] timer;
	public GameObject[] get;
	public GameObject[] done;
	static DateTime currentTime;
	static DateTime[] Days;
	static string[] dayString;
	static TimeSpan[] dayTimeSpan;
	double[] remainingHours;
	public bool[] BonusReady;
	public MainMenuScript mainMenu;

	void defineArrays()
	{
		Days=new DateTime[5];
		dayString=new string[5];
		dayTimeSpan=new TimeSpan[5];
		remainingHours=new double[5];
	}
	void checkTimeSpan()
	{
		// Days already claimed show their done marker and hide both the claim button and the
		// countdown.
		for(int i=1;i<5;i++)
		{
			if(PlayerPrefs.GetString("Day" + i + "Bonus").Equals("true"))
			{
				done[i].SetActive(true);
				get[i].SetActive(false);
				timer[i].transform.parent.gameObject.SetActive(false);
			}
		}
		
		currentTime= DateTime.Now;
		for(int i=1;i<5;i++)
		{
			// On first run day i unlocks i-1 days from now, so day 1 is ready at once and day 4 in
			// three days.
			if(!PlayerPrefs.HasKey("Day"+i))
			{
				Days[i]=currentTime.AddDays(i-1);
				// Stored with DateTime.ToString and read back with Convert.ToDateTime, both in the
				// current culture, so fractional seconds are lost.
				PlayerPrefs.SetString("Day"+i,Days[i].ToString());
			}
			else
			{
				dayString[i]=PlayerPrefs.GetString("Day"+i);
				Days[i]=Convert.ToDateTime(dayString[i]);
			}
		}
		
		StartCoroutine("Checktimer");
	}
	
	void Awake () 
	{
		defineArrays();
		checkTimeSpan();
	}
	public void giveDailyBonus(int day)
	{
		PlayerPrefs.SetString("Day" + day + "Bonus", "true");
		
		GetComponent<AudioSource>().PlayOneShot(dailyBonusSound);
		if(day==1)
		{
			PlayerPrefs.SetInt("tickets",PlayerPrefs.GetInt("tickets")+1);
			PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")+1000);
		}
		else if(day==2)
		{
			PlayerPrefs.SetInt("tickets",PlayerPrefs.GetInt("tickets")+1);
			PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")+2000);
		}
		else if(day==3)
		{
			PlayerPrefs.SetInt("tickets",PlayerPrefs.GetInt("tickets")+1);
			PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")+5000);
		}
		else if(day==4)
		{
			PlayerPrefs.SetInt("tickets",PlayerPrefs.GetInt("tickets")+2);
			PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")+7000);
			// Claiming day 4 restarts the whole cycle before the UI updates below.
			resetDailyBonus();
		}
		PlayerPrefs.Save();
		if(day!=4)
			done[day].SetActive(true);
		get[day].SetActive(false);
		BonusReady[day]=false;
		// The menu's bonus indicator stays on while any day is still claimable.
		if(!BonusReady[1] && !BonusReady[2] && !BonusReady[3] && !BonusReady[4])
		{
			mainMenu.turnBonusOn=false;
			mainMenu.resetbonusImage();
		}
		else
		{
			mainMenu.turnBonusOn=true;
			mainMenu.resetbonusImage();
		}
	}
	
	IEnumerator Checktimer()
	{
		while(true)
		{
			currentTime= DateTime.Now;
			
			for(int i=1;i<5;i++)
			{
				dayTimeSpan[i]=Days[i].Subtract(currentTime);
				remainingHours[i]=dayTimeSpan[i].TotalHours;
				// Whole total hours, then unpadded minutes and seconds: 25 h 3 min 7 s left shows
				// as 25:3:7.
				timer[i].text=string.Format("{0}:{1}:{2}",(int)dayTimeSpan[i].TotalHours,dayTimeSpan[i].Minutes,dayTimeSpan[i].Seconds);
				
				// Fires once the whole remaining time, days included, is zero or negative.
				if(dayTimeSpan[i].TotalSeconds<=0 && !PlayerPrefs.GetString("Day" + i + "Bonus").Equals("true"))
				{
					BonusReady[i]=true;
					timer[i].transform.parent.gameObject.SetActive(false);
					get[i].SetActive(true);
				}
			}
			// When days 2 and 3, or 3 and 4, are ready together, the schedule restarts from now
			// and every day, claimed or not, goes back to pending.
			if((BonusReady[2] && BonusReady[3]) || (BonusReady[3] && BonusReady[4]))
			{
				resetDailyBonus();
			}
			if(!BonusReady[1] && !BonusReady[2] && !BonusReady[3] && !BonusReady[4])
			{
				mainMenu.turnBonusOn=false;
				mainMenu.resetbonusImage();
			}
			else
			{
				mainMenu.turnBonusOn=true;
				mainMenu.resetbonusImage();
			}
			yield return new WaitForSeconds(1);
		}
	}
	void resetDailyBonus()
	{
		for(int i=1;i<5;i++)
		{
			// After a reset day i unlocks i days from now, so day 1 is a full day away, unlike the
			// first-run schedule.
			Days[i]=currentTime.AddDays(i);
			PlayerPrefs.SetString("Day"+i,Days[i].ToString());	
			PlayerPrefs.SetString("Day"+i+"Bonus","false");
			
		}
		for(int i=1;i<BonusReady.Length;i++)
		{
			BonusReady[i]=false;
		}
		foreach(GameObject doneObj in done)
		{
			doneObj.SetActive(false);
		}
		foreach(GameObject getObj in get)
		{
			getObj.SetActive(false);
		}
		foreach(Text timerGO in timer)
		{
			timerGO.transform.parent.gameObject.SetActive(true);
		}
	}
}
