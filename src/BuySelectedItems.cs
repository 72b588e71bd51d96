using UnityEngine;

/// <summary>
/// Clicking does nothing; no press sound or base click runs.
/// </summary>
public class BuySelectedItems : StoreButton
{
    public override void onClick()
    {
    }
}
