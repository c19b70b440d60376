/*
 * A scene-wide registry of view controllers, each set in the inspector and reached through the
 * inherited Instance; a field left unset stays null.
 */
using UnityEngine;

public class ViewControllerManager : Singleton<ViewControllerManager>
{
	public MapGimicViewController			MapGimicViewController = null;
	public LifeViewController				LifeViewController = null;
	public GimicSelectViewController		GimicSelectViewController = null;
	public ScoreViewController				ScoreViewController = null;
	public ResultViewController				ResultViewController = null;
	public NpcViewController				NpcViewController = null;
	public TopBonusBoxViewController		TopBonusBoxViewController = null;
	public TopBackGroundViewController		TopBackGroundViewController = null;
}
