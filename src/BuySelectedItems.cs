using UnityEngine;

// Asks the platform's store to buy each selected row; a paid one is unlocked.
public class BuySelectedItems : StoreButton
{
    public override void onClick()
    {
        foreach (StorePosition p in Store.instance.positions)
            if (p.selected && Billing.Buy(p.id)) p.Unlock();
    }
}
