/*
 * Copies SyncManager.Instance.timer into myCoolTimer every frame. Awake sets 25 first, so the
 * field already has a value before Start reads the shared timer.
 */
using UnityEngine;
using System.Timers;
using UnityEngine.UI;

public class myTimer : MonoBehaviour
{

	public double myCoolTimer;
	public double mytime;
	private Coroutine temp;

	public void Awake ()
	{
		myCoolTimer = 25d;
	}

	// Use this for initialization
	public void Start ()
	{
		
		myCoolTimer = SyncManager.Instance.timer;
	}


	public float roundAboutTime = 0f;
	public double reload = 1;
	
	public void Update ()
	{

		
		myCoolTimer = SyncManager.Instance.timer;
	}

	
}
