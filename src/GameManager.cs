/*
 * Keeps game state in one lazily created instance: the selected car, the control scheme, the
 * camera mode, the checkpoint and level values that scene scripts read and reset.
 */
using UnityEngine;
public sealed class GameManager {
	private static GameManager GM;
	public int Scene = 0;
	int levelpass;
	public int carsno = 0;
	public int triggertemp = 0;

	public int camMode;
	public int cam;
	public int checkpt=0;
	public int setingchose=2;
	public int levelnois =1;
	public int levelopenis = 1;

	private GameManager ()
	{
	}

	public static GameManager instance
	{
		get
		{
			if(GM==null)
			{
				GM = new GameManager();
			}
			return GM;
		}

	}
}
