using System.Collections.Generic;
using UnityEngine;

public abstract class InventoryDeck {
	
	protected List<InventoryItem> cards = new List<InventoryItem>();
	
	public InventoryDeck ()
	{
		CreateDeck();
	}
	
	public virtual void CreateDeck ()
	{
	}
	
	public void Shuffle ()
	{
		List<InventoryItem> tmpList = new List<InventoryItem>();
		
		int indexToRemove = -1;
		while (cards.Count > 0) 
		{
			indexToRemove = Random.Range(0, cards.Count);
			tmpList.Add(cards[indexToRemove]);
			cards.RemoveAt(indexToRemove);
		}
		
		cards = tmpList;
	}
	
	public InventoryItem DrawCard ()
	{
		//if the deck is empty, recreate it
		if (cards.Count <= 0)
		{
			CreateDeck();
		}
		
		//Draw the card off the top of the deck
		InventoryItem cardToDraw = cards[0];
		cards.RemoveAt(0);
		
		return cardToDraw;
	}
	
	//Used for trading items between investigators
	public InventoryItem DrawCard (InventoryItem.InventoryID idToFind)
	{
		InventoryItem cardToDraw = null;
		
		foreach (InventoryItem curItem in cards) 
		{
			if (curItem.ID == idToFind) 
			{
				cardToDraw = curItem;
				break;
			}
		}
		
		//if we still didn't find the card, the deck may be empty.  try recreating it
		if (cardToDraw == null) 
		{
			CreateDeck();
			
			foreach (InventoryItem curItem in cards) 
			{
				if (curItem.ID == idToFind) 
				{
					cardToDraw = curItem;
					break;
				}
			}			
			
			if (cardToDraw == null) 
			{
				Debug.LogError("InventoryDeck.DrawCard(" + idToFind + "): Unable to find this id in the deck");
			}
		}
		
		//Take the found card out of the deck
		cards.Remove(cardToDraw);
		return cardToDraw;
		
	}
	
	//for dynamite seeing what cards are on top of the deck
	public InventoryItem PeekCard (int numCardsIndex)
	{
		if (numCardsIndex >= cards.Count)
		{
			return null;
		}
		
		return cards[numCardsIndex];
	}
		
	public void ReturnCard (InventoryItem toReturn)
	{
		cards.Add(toReturn);
	}
}
