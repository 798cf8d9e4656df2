/*
 * Drives the player's tank through public calls. Each direction method turns the tank
 * speedRotationTank degrees per call toward its heading in angle (0, 180, 90 or -90), and only
 * moves it along its local y axis once that heading is reached. Rockets and mines spawn behind
 * separate timers of speedReloadFire seconds. FixedUpdate keeps the mine and reload labels
 * current.
 */
using UnityEngine;

public class UpravlenieTankPlayer : MonoBehaviour {

	public GameObject raketaTankPlayer;
	public GameObject minaTankPlayer;

	public GameObject startPointRaketa;
	public AudioClip fireClip;
	public AudioClip moveClip;
	public AudioClip MinaClip;
	public AudioClip tublingClip;
	public int countMina;
	public UILabel CountM;

	public UILabel nextFireTime;
	
	public static GameObject raketaTankPlayerClon;
	private float nextminaTankPlayer;
	private float nextfireTankPlayer;
	private float speedReloadFire;
	private bool moveForward = false;
	private bool moveBack = false;
	private bool moveLeft = false;
	private bool moveRight = false;
	public int angle;
	private int speedRotationTank;
	public float speedTankPlayer;
	private float nf;
	
	void Awake () {
		
	}
	/// <summary>
	/// Speed, turn step and reload time fall back to 0.03, 1 and 3 and are written when absent;
	/// countMina keeps its current value unless a saved count exists.
	/// </summary>
	void Start () {
		if (PlayerPrefs.HasKey ("PSpeedTankPL") == true) {
			speedTankPlayer = PlayerPrefs.GetFloat ("PSpeedTankPL");
		} else {
			speedTankPlayer = 0.03f;
			PlayerPrefs.SetFloat("PSpeedTankPL", speedTankPlayer);
		}

		if (PlayerPrefs.HasKey ("PSpeedTankRotate") == true) {
			speedRotationTank = PlayerPrefs.GetInt ("PSpeedTankRotate");
		} else {
			speedRotationTank = 1;
			PlayerPrefs.SetInt("PSpeedTankRotate", speedRotationTank);
		}

		if (PlayerPrefs.HasKey ("PSpeedTankReload") == true) {
			speedReloadFire = PlayerPrefs.GetFloat ("PSpeedTankReload");
		} else {
			speedReloadFire = 3;
			PlayerPrefs.SetFloat("PSpeedTankReload", speedReloadFire);
		}
		if (PlayerPrefs.HasKey ("PStageMine") == true) {
			countMina = PlayerPrefs.GetInt ("PStageMine");
		}
		CountM.text = countMina.ToString ();
	}

	void FixedUpdate(){

		CountM.text = countMina.ToString ();

		// While reloading, nf counts whole seconds down: it is refilled from speedReloadFire at or
		// below zero, and Sec runs one second later if none is pending, so a reload of 3 shows 3,
		// 2, 1.
		if (nextfireTankPlayer > Time.time) {
			
			if(nf <= 0){
				nf = speedReloadFire;
			}

			if (!IsInvoking ("Sec")) {
				nextFireTime.text = nf.ToString ();
				Invoke ("Sec", 1);
			}
				
		} else {
			nextFireTime.text = string.Empty;
		}

	}
	
	private void Sec(){
		nf--;
	}

	private void playClipMove(){
		audio.PlayOneShot(moveClip);
	}
	
	/// <summary>
	/// Turns one step toward 0 or, once there, moves. With step 1, 90 falls to 0, and 270 rises to
	/// 360, which is stored as 0.
	/// </summary>
	public void TankPlayerForward()
	{
		if (angle != 0)
		{
			moveForward = false;
			if (angle < 0 || angle > 180)
			{
				angle += speedRotationTank;
				transform.localRotation = Quaternion.Euler(0, 0, angle);
			}
			else
			{ 
				angle -= speedRotationTank;
				transform.localRotation = Quaternion.Euler(0, 0, angle);
			}
			
			if (angle == 360)
				angle = 0;
		}
		else
		{
			transform.Translate(new Vector3(0, 0.1f, 0) * speedTankPlayer);
		}
		
		
	}
	
	
	/// <summary>
	/// Target heading is 180. With step 1, 90 climbs to 180, 270 falls to it, and -90 falls to
	/// -180, which is stored as 180.
	/// </summary>
	public void TankPlayerBack()
	{
		if (angle != 180)
		{
			moveForward = false;
			if ((angle < 0) && (angle > -90))
			{
				angle -= speedRotationTank;
				transform.localRotation = Quaternion.Euler(0, 0, angle);
			}
			if ((angle >= 0) && (angle < 180))
			{
				angle += speedRotationTank;
				transform.localRotation = Quaternion.Euler(0, 0, angle);
			}
			if (angle > 180)
			{
				angle -= speedRotationTank;
				transform.localRotation = Quaternion.Euler(0, 0, angle);
			}
			if ((angle > -180) && (angle <= -90))
			{
				angle -= speedRotationTank;
				transform.localRotation = Quaternion.Euler(0, 0, angle);
			}
			if (angle == -180)
				angle = 180;
		}
		else
		{
			moveForward = true;
			transform.Translate(new Vector3(0, 0.1f, 0) * speedTankPlayer);
		}
		
	}
	

	/// <summary>
	/// Angles of 90 or more fall and smaller ones rise, so with step 1 both 270 and -90 end at 90.
	/// </summary>
	public void TankPlayerLeft()
	{
		if (angle != 90)
		{
			moveForward = false;
			if (angle >= 90)
			{
				angle -= speedRotationTank;
				transform.localRotation = Quaternion.Euler(0, 0, angle);
			}
			if (angle < 90)
			{
				angle += speedRotationTank;
				transform.localRotation = Quaternion.Euler(0, 0, angle);
			}

		}
		else
		{
			moveForward = true;
			transform.Translate(new Vector3(0, 0.1f, 0) * speedTankPlayer);
		}
		
	}	
	

	/// <summary>
	/// With step 1, angles from 90 down to -89 fall to -90, -180 rises to it, and 180 rises to 270,
	/// which is renamed -90.
	/// </summary>
	public void TankPlayerRight()
	{
		if (angle != -90)
		{
			moveForward = false;
			if (angle > 90 && angle != 270)
			{
				angle += speedRotationTank;
				transform.localRotation = Quaternion.Euler(0, 0, angle);
			}
			if (angle <= 90 && angle > -90)
			{
				angle -= speedRotationTank;
				transform.localRotation = Quaternion.Euler(0, 0, angle);
			}
			if (angle < -90)
			{
				angle = angle + speedRotationTank;
				transform.localRotation = Quaternion.Euler(0, 0, angle);
			}
			if (angle == 270)
				angle = -90;
			
		}
		else
		{
			moveForward = true;
			transform.Translate(new Vector3(0, 0.1f, 0) * speedTankPlayer);
		}
		
	}
	
	
	/// <summary>
	/// A rocket spawns at startPointRaketa with the tank's rotation only once the reload time has
	/// passed.
	/// </summary>
	public void RaketaFireTankPlayer()
	{
		if ((nextfireTankPlayer < Time.time))
		{
			nextfireTankPlayer = Time.time + speedReloadFire;
			raketaTankPlayerClon = Instantiate(raketaTankPlayer,
			                                   startPointRaketa.transform.position,
			                                   this.transform.localRotation) as GameObject;
			
			AudioSource.PlayClipAtPoint(fireClip, transform.position);
			
		}	
		// The clone field is static, so this is the rocket most recently fired by any instance;
		// every call, firing or not, schedules it for removal after 3 s.
		if (raketaTankPlayerClon != false)
		{
			Destroy(raketaTankPlayerClon, 3);
		}
	}
	
	
	/// <summary>
	/// Mines use their own timer but the same reload length, need a nonzero count, save the lowered
	/// count at once, and land at the tank's x and y with z 0.05.
	/// </summary>
	public void MinaTankPlayer()
	{
		if((nextminaTankPlayer < Time.time) && countMina != 0)
		{
			countMina--;
			PlayerPrefs.SetInt("PStageMine", countMina);
			PlayerPrefs.Save();
			nextminaTankPlayer = Time.time + speedReloadFire;
			
			Instantiate(minaTankPlayer, new Vector3(this.transform.position.x, this.transform.position.y, 0.05f),
			            this.transform.localRotation);
			
			AudioSource.PlayClipAtPoint(MinaClip, transform.position);
		}
	}
	
	
}
