/*
 * Bundle of per-configuration settings. DoJob sets fog when a CameraRenderingSettings instance
 * exists and sets the quality level. It then applies each component switch and game-object switch
 * in array order, skipping null entries.
 */
using UnityEngine;

[System.Serializable]
/*** Usage: Place "ObjectHolder objectHolder " variable to the component of prefab.
 * Create nessesary components on different configurations and store their instances in variables.
 * ***/

public class ObjectHolder :System.ICloneable
{
    public ComponentSwitch[] componentsInGameObject;

    public GameObjectSwitch[] gameObjects;
	
	
	
	
	public QualityLevel quality = QualityLevel.Good;
	
	public bool enableFog = true;
	
    /// <summary>
    /// MemberwiseClone is shallow, so a clone shares the same switch arrays as the original.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void DoJob()
    {
        
		// Setting graphic level
		if ( CameraRenderingSettings.instance )
		{
			CameraRenderingSettings.instance.SetFog(enableFog);
		}
		QualitySettings.currentLevel = quality;
		
        foreach (ComponentSwitch cs in componentsInGameObject)
        {
            if (cs != null)
            {
                cs.DoJob();
            }
        }

        foreach (GameObjectSwitch es in gameObjects)
        {
            if (es != null)
            {
                es.DoJob();
            }
        }

    }



}


[System.Serializable]
public class ComponentSwitch
{

    public GameObject parentGameObject;
    public ComponentsInParent[] components;

    public void DoJob()
    {
        foreach (ComponentsInParent cp in components)
        {
            if (cp != null)
            {
                cp.DoJob(parentGameObject);
            }

        }
    }
}

[System.Serializable]
public class ComponentsInParent
{
    public string componentName;
    public bool active;

    public void DoJob(GameObject go)
    {
        // The component is looked up by name; a missing component or one that is not a
        // MonoBehaviour yields null and nothing is changed.
        MonoBehaviour script = go.GetComponent(componentName) as MonoBehaviour;
        // Any name containing "Renderer" toggles the object's Renderer, whatever renderer type it
        // names.
        if (componentName.Contains("Renderer"))
        {
            if (go.GetComponent<Renderer>())
            {
                go.GetComponent<Renderer>().enabled = active;
            }
        }
        else
            if (script)
            {

                // The enabled flag is written only when it differs from the target value.
                if (script.enabled != active)
                {
                    script.enabled = active;
                }
            }
    }


}


[System.Serializable]
public class GameObjectSwitch
{

    public GameObject gameObject;

    public bool active;


    public void DoJob()
    {
        
        if (gameObject)
        {
            // Only the object's own flag is compared, so if it already matches, children in a
            // different state are not changed.
            if (gameObject.active != active)
            {
                gameObject.SetActiveRecursively(active);
            }
        }
    }
}
