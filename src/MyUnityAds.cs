/*
 * An empty singleton component; Instance points to it once its Awake has run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class MyUnityAds : Singleton<MyUnityAds>
{
	
}
