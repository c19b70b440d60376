/*
 * Reports one achievement as fully complete through Unity's Social API, using the key given to the
 * constructor as its id.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class AchievementAPI {
	private IAchievement m_Achievement;
	
	public AchievementAPI(string key){
		this.m_Achievement = Social.CreateAchievement();
		this.m_Achievement.id = key;
		this.m_Achievement.percentCompleted = 100.0f;
	}
	
	public void Send(System.Action<IAchievement> callback){
		// The callback runs only when the report succeeds; on failure nothing is called, so the
		// caller gets no signal.
		Social.ReportProgress(this.m_Achievement.id, 100.0f, (bool success) => {
			if (success) {
				callback(this.m_Achievement);
			}
		});
	}
}
