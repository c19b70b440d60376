/*
 * Serializable holder of a score and stage position; the constructor starts Score and StageId at
 * zero.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.SocialPlatforms;

[Serializable]
public class SaveData
{
	public int Score;
	public int StageId;
	public int StageNum;
	
	public SaveData()
	{
		this.Score = 0;
		this.StageId = 0;
		this.StageId = 0;
	}
}
