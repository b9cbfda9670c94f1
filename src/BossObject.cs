/*
 * A boss obstacle whose fight is driven from outside. ShineBro hands the boss to GameplayManager
 * to start the fight, and StartedBro shows a full HP bar. UpdateHP receives the remaining HP after
 * each hit, and Defeated hides the bar and starts the coroutine named Destroyed.
 */
using UnityEngine;
using DragonBones;

public class BossObject : Obstacle , ISpecialScreenObstacle{
	[SerializeField] int Damage;
	[SerializeField] int HP;
	public UnityArmatureComponent[] theHitSmoke;
	int currHP;
	public float maxRadius;
	float randomX, randomY;
	int smokeNumber;
	public GameObject theHPAllBar;
	public GameObject theHPBar;
	public TheSFXSounClipList HitBossSound;

	protected override void Start () {
		base.Start ();
		smokeNumber = 0;
	}

	protected override void Update () {
		base.Update ();
	}

	public void TakeBossData(out int Damage, out int HP){
		Damage = this.Damage;
		HP = this.HP;
	}

	/// <summary>
	/// Left empty so that touching the boss skips the base trigger handling.
	/// </summary>
	protected override void OnTriggerEnter2D(Collider2D collider){
	}

	public void UpdateHP(int HP){
		if (HP > 0) {
			currHP = HP;
		} else {
			currHP = 0;
		}
		HitSmoke ();
		// Bar width is the share of max HP left: with HP 200 and 50 remaining, the x scale is
		// 0.25. Zero or negative input shows an empty bar.
		theHPBar.transform.localScale = new Vector3 ((float)currHP / this.HP, 1f, 1f);
	}

	void HitSmoke(){
		randomX = Random.Range (-maxRadius, maxRadius);
		randomY = Random.Range (-maxRadius, maxRadius);

		theHitSmoke [smokeNumber].transform.localPosition = new Vector2 (randomX, randomY);
		theHitSmoke [smokeNumber].animation.Play ("smoke", 1);
		SoundManager.theSoundManager.PlaySfx (HitBossSound);

		// Reuses the smoke effects in turn; with three effects they play 0, 1, 2, 0.
		smokeNumber++;
		smokeNumber = smokeNumber % theHitSmoke.Length;
	}

	public void ShineBro(){
		GameplayManager.theGpMan.StartBossFight (this);
	}

	public void Defeated(){
		AchievementData.theIngameAchievementTempProgress.bossKilled++;
		theHPAllBar.SetActive (false);
		StartCoroutine ("Destroyed");
	}

	public void StartedBro(){
		theHPAllBar.SetActive (true);
		theHPBar.transform.localScale = new Vector3 (1f, 1f, 1f);
	}
}
