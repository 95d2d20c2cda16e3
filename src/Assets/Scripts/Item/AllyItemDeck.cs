/*
 * Ally deck that builds its cards through InventoryDeck's deck creation unchanged.
 */
using UnityEngine;

public class AllyItemDeck : InventoryDeck 
{
	public AllyItemDeck () 
	{
    }
	
	public override void CreateDeck()
	{
		base.CreateDeck();
	}
}
