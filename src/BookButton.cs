/*
 * Opens the assigned book GUI on click; when none is assigned, Start disables the button.
 */
using UnityEngine;

public class BookButton : ContinousButton
{
    public GameObject BookGui;

    public override void Start()
    {
        if(!BookGui)
            deactivate();
    }

    public override void onClick()
    {
        if(BookGui)
            BookGui.SetActiveRecursively(true);
        base.onClick();
    }
}
