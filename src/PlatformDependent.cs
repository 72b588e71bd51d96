using UnityEngine;

/*** Component to substitute platform dependent prefabs
 * For example there are blue fx and red fx. User has to manually 
 * drag red fx to Fish.fx field. To simplify that process use this script:
 * Drag Fish prefab into scene and where is Fish.fx specify blue fx prefab and red fx prefab on
 * PlatformDependent script. This script will automatically substitute fx instance.
 * **/
public class PlatformDependent : MonoBehaviour
{
    public delegate void OptimizeHandler(Platform platform);

    public static event OptimizeHandler onOptimize;


    public ObjectHolder iphone;

    public ObjectHolder iphone4gen;

    public ObjectHolder ipad1;

    public ObjectHolder ipad2;

    public ObjectHolder android;

    public ObjectHolder editor;


    void Start()
    {

        // Needs PlatformChooser.Start to have run first, otherwise instance is still null here.
        Platform platform = PlatformChooser.instance.platform;
        // Listeners run before the holder for this platform applies its quality level and
        // switches.
        if (onOptimize != null)
        {
            onOptimize(platform);
        }

        // Any platform value not listed falls back to the editor holder.
        switch (platform)
        {
            case Platform.IPhone:
                iphone.DoJob();
                break;
            case Platform.IPhone4Gen:
                iphone4gen.DoJob();
                break;
            case Platform.Ipad1:
                ipad1.DoJob();
                break;
            case Platform.Ipad2:
                ipad2.DoJob();    
                break;
            case Platform.Android:
                android.DoJob();
                break;
            case Platform.Editor:
                editor.DoJob();
                break;
            default :
                editor.DoJob();
                break;
        }



    }

}
