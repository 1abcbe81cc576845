/*
 * Keeps the score, ball counts and combo multipliers for a Unity scene, and flags game over on the
 * HUD fetched in Start once counterBalls reaches 20.
 */
using UnityEngine;

public class Score : MonoBehaviour {
	public GameObject hud;
	public HUD hudscript;
	public int score;
	public int x2;
	public int x3;
	public int sumaBolasAdentro;
	public int counterBalls;
	public int counterx2;
	public int counterx3;
	public bool boolx2x3;
	public bool comboLost;
	public bool paraHud;
	public bool fireBall;

	void Start () {
		hudscript = hud.GetComponent<HUD> ();
		score = 0;
	}

	void Update () {
		if (counterBalls >= 20) {
			hudscript.gameOver = true;
		}
	}

	public void PlusScore(int i){
		score += i; 
	}

	public void PlusBalls(int j){
		if (!comboLost) {
			// While boolx2x3 is set, only counterx3 advances, so after an x2 bonus the next x2
			// waits until the x3 bonus clears the flag.
			if(!boolx2x3){
				counterx2 = counterx2 + j;
			}

			counterx3 = counterx3 + j;

			if (counterx2 == 2) {
				Sumax2 (1);
				counterx2 = 0;
				boolx2x3 = true;
			}

			if (counterx3 == 3) {
				Sumax3 (1);
				counterx3 = 0;
				boolx2x3 = false;
				FireBall ();
			}
		}

		else {
			// A lost combo throws away any partial progress toward both bonuses.
			counterx2 = 0;
			counterx3 = 0;
			boolx2x3 = false;
		}
	}

	public void Sumax2(int a){
		x2 = x2 + a;
	}

	public void Sumax3(int b){
		x3 = x3 + b;
	}

	public void FireBall(){
		fireBall = true;
	}

	public void CounterBalls(int i){
		counterBalls = counterBalls + i;
	}
}
