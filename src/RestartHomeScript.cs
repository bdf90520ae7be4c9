/*
 * Button handlers that load the main menu or play scene, using the scene name
 * SceneResolutionPicker.PickResolution returns for that base name in Fill mode.
 */
using UnityEngine;
using EasyResolutions;

public class RestartHomeScript : MonoBehaviour
{
    public void Home()
    {
        Application.LoadLevel(SceneResolutionPicker.PickResolution("[MainMenu]", SceneMode.Fill));
    }
    public void Restart()
    {
        Application.LoadLevel(SceneResolutionPicker.PickResolution("[Play Scene]", SceneMode.Fill));
    }
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
