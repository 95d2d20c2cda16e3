/*
 * Exposes a protected action kind, quantity and source object through read-only properties, for
 * subclasses to fill.
 */
using UnityEngine;

public class ResolveAction
{	
	public enum ActionType{
		Instant,
		DieSelect,
		MonsterSelect
	}
	
	protected ActionType type;
	protected int qty;
	protected object source;
	
	public ResolveAction ()
	{
	}
	
	public ActionType Type {
		get {return type;}
	}
	
	public int QTY {
		get {return qty;}
	}
	
	public object Source {
		get {return source;}	
	}
}
