using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Pool of eight dice: six green, one yellow and one red. Locks and additions are tracked per
/// notification source, so each source can undo only its own requests.
/// </summary>
public class DicePoolManager {
#region Class Definitions and Member Vars

  /// <summary>
  /// lockedDie stays null when no unlocked die of the type was free or locks were disabled; the
  /// request stays pending for ReestablishLocks.
  /// </summary>
  public class DieLockRequest {
    public Die.DieType dieTypeToLock;
    public Die lockedDie;
    public object source;

    public DieLockRequest(Die.DieType newTypeToLock, Die newLockedDie, object newSource) {
      this.dieTypeToLock = newTypeToLock;
      this.lockedDie = newLockedDie;
      this.source = newSource;
    }
  }

  /// <summary>
  /// While true, new lock requests are stored without a die and ReestablishLocks does nothing.
  /// </summary>
  private bool locksDisabled;

  private List<DieLockRequest> lockRequests = new List<DieLockRequest>();
  /// <summary>
  /// Each die maps to the sources that added it; the die returns to the pool only when its list is
  /// empty.
  /// </summary>
  private Dictionary<Die, List<object>> addRequests = new Dictionary<Die, List<object>>();
  private List<Die> allDice = new List<Die>();

  private bool taskWasCompletedThisRoll;
  public bool TaskCompletedThisRoll 
  {
    get { return taskWasCompletedThisRoll; }
    set { taskWasCompletedThisRoll = value; }
  }

  /// <summary>
  /// The last instance built; it is used only to unregister that instance's listeners.
  /// </summary>
  private static DicePoolManager myInstance = null;

  #endregion Class Definitions and Member Vars
	
#region Constructor and Listeners

  public DicePoolManager () {

  // Adding the Listeners ...
    GameNotificationProcessor notifier = GameNotificationProcessor.Instance;
    // Removing, since we may have instantiated a new DicePoolManager after a Load ...
    if (DicePoolManager.myInstance != null) {
      // A new delegate for the same instance and method compares equal in C#, so this removes the
      // old instance's handler.
      notifier.RemoveEventListener(GameNotification.GameNotificationType.DieRed, new GameNotificationProcessor.GameNotificationListener(DicePoolManager.myInstance.RedDieListener));
      notifier.RemoveEventListener(GameNotification.GameNotificationType.DieYellow, new GameNotificationProcessor.GameNotificationListener(DicePoolManager.myInstance.YellowDieListener));
      notifier.RemoveEventListener(GameNotification.GameNotificationType.DieGreen, new GameNotificationProcessor.GameNotificationListener(DicePoolManager.myInstance.GreenDieListener));
      notifier.RemoveEventListener(GameNotification.GameNotificationType.GlobalRemoveWithSource, new GameNotificationProcessor.GameNotificationListener(DicePoolManager.myInstance.DieLockRequestRemove));
      notifier.RemoveEventListener(GameNotification.GameNotificationType.DieReturnWithSource, new GameNotificationProcessor.GameNotificationListener(DicePoolManager.myInstance.DieReturnToPoolFromSource));
      notifier.RemoveEventListener(GameNotification.GameNotificationType.InvestigatorAbility_Nun_ReleaseLocks, new GameNotificationProcessor.GameNotificationListener(DicePoolManager.myInstance.RelinquishLocksListener));
      notifier.RemoveEventListener(GameNotification.GameNotificationType.InvestigatorAbility_Nun_ReestablishLocks, new GameNotificationProcessor.GameNotificationListener(DicePoolManager.myInstance.ReestablishLocksListener));
    }
    // Added for real ...
    notifier.AddEventListener(GameNotification.GameNotificationType.DieRed, new GameNotificationProcessor.GameNotificationListener(RedDieListener));
    notifier.AddEventListener(GameNotification.GameNotificationType.DieYellow, new GameNotificationProcessor.GameNotificationListener(YellowDieListener));
    notifier.AddEventListener(GameNotification.GameNotificationType.DieGreen, new GameNotificationProcessor.GameNotificationListener(GreenDieListener));
    notifier.AddEventListener(GameNotification.GameNotificationType.GlobalRemoveWithSource, new GameNotificationProcessor.GameNotificationListener(DieLockRequestRemove));
    notifier.AddEventListener(GameNotification.GameNotificationType.DieReturnWithSource, new GameNotificationProcessor.GameNotificationListener(DieReturnToPoolFromSource));
    notifier.AddEventListener(GameNotification.GameNotificationType.InvestigatorAbility_Nun_ReleaseLocks, new GameNotificationProcessor.GameNotificationListener(RelinquishLocksListener));
    notifier.AddEventListener(GameNotification.GameNotificationType.InvestigatorAbility_Nun_ReestablishLocks, new GameNotificationProcessor.GameNotificationListener(ReestablishLocksListener));
    
    // Instantiating the Green Dice
    allDice.Add(new Die(Die.DieType.Green));
    allDice.Add(new Die(Die.DieType.Green));
    allDice.Add(new Die(Die.DieType.Green));
    allDice.Add(new Die(Die.DieType.Green));
    allDice.Add(new Die(Die.DieType.Green));
    allDice.Add(new Die(Die.DieType.Green));

    // Instantiating the Yellow/Red Dice
    allDice.Add(new Die(Die.DieType.Yellow));
    allDice.Add(new Die(Die.DieType.Red));

    DicePoolManager.myInstance = this;
  }
	
  protected void GreenDieListener(GameNotification theEvent) {
    // Green dice are never added: positive Data is logged and ignored, and zero or negative locks
    // one. For yellow and red, zero does nothing.
    if(theEvent.Data > 0) {
      Debug.Log("DicePoolManager.GreenDieListener() - Green die was requested to be added by: " + theEvent.Source + " this is not allowed");
    } else {
      DieLockRequestCreate(Die.DieType.Green, theEvent.Source);
    }
  }

  protected void YellowDieListener(GameNotification theEvent) {
    if(theEvent.Data > 0) {
      DieAddRequestCreate(Die.DieType.Yellow, theEvent.Source);
    } else if(theEvent.Data < 0) {
      DieLockRequestCreate(Die.DieType.Yellow, theEvent.Source);
    }
  }

  protected void RedDieListener(GameNotification theEvent) {
    if(theEvent.Data > 0) {
      DieAddRequestCreate(Die.DieType.Red, theEvent.Source);
    } else if(theEvent.Data < 0) {
      DieLockRequestCreate(Die.DieType.Red, theEvent.Source);
    }
  }

  protected void RelinquishLocksListener(GameNotification theEvent) {
    // Locks are released before the flag is set; on reestablish the flag is cleared first, because
    // ReestablishLocks returns at once while it is set.
    RelinquishLocksTemporarily();
    locksDisabled = true;
  }

  protected void ReestablishLocksListener(GameNotification theEvent) {
    locksDisabled = false;
    ReestablishLocks();
  }

  /**
   * DieReturnToPoolFromSource - this function will return a die to the dice pool from a source in it's
   * addrequests if no addrequests are left it will be added back into the general dice pool
   **/
  protected void DieReturnToPoolFromSource(GameNotification theEvent) {
    List<object> eventsFromSource = null;
    List<Die> toRemove = new List<Die>();
    // Removals are collected first because removing dictionary entries while enumerating Keys
    // throws.
    foreach (Die key in addRequests.Keys) {
      eventsFromSource = addRequests[key];
     
      // remove the source from add request to nullify it's request
      eventsFromSource.Remove(theEvent.Source);
     
      if (eventsFromSource.Count == 0) {
        toRemove.Add(key);  
      }
    }
   
    foreach(Die itemToRemove in toRemove) {
      if(itemToRemove.Type == Die.DieType.Green) {
        // A freed green die returns to Rolling, other dice to Available, with their results
        // cleared.
        itemToRemove.State = Die.DieState.Rolling;
      } else {
        itemToRemove.State = Die.DieState.Available;
      }
      itemToRemove.Result = Die.DieResult.EMPTY;
      addRequests.Remove(itemToRemove);
    }

    // Runs after the release, so a pending lock can take a die just freed here.
    ReestablishLocks();
  }

  /**
   * DieLockRequestCreate - attempts to find a unlocked die that matches the type in the dice pool
   * and adds a represantive object to the lockrequests
   */
  protected void DieLockRequestCreate(Die.DieType typeToLock, object source) {
    DieLockRequest request = new DieLockRequest(typeToLock, null, source);
    // try to lock the die
    foreach(Die testDie in allDice) {
      if(testDie.Type == typeToLock && testDie.State != Die.DieState.Locked) {
        if(!locksDisabled) {
          request.lockedDie = testDie;
          testDie.State = Die.DieState.Locked;
        }
        break;
      }
    }

    lockRequests.Add(request);
  }

  /**
   * ReestablishLocks - tries to re-establish all lock requests, 
   * if a lock request doesn't have an associated die we have to try and look for one
   */
  protected void ReestablishLocks() {
    if(locksDisabled) {
      return; 
    }
    foreach(DieLockRequest request in lockRequests) {
      foreach(Die testDie in allDice) {
        // Pending requests take any unlocked die of their type. A request that holds a die
        // re-locks only that same die, and only if something else changed its state away from
        // Locked.
        if(request.lockedDie == null || request.lockedDie == testDie) {
          if(request.dieTypeToLock == testDie.Type && testDie.State != Die.DieState.Locked) {
            request.lockedDie = testDie;
            testDie.State = Die.DieState.Locked;
            break; 
          }
        }
      }
    }
  }

  /**
   * RelinquishLocksTemporarily - frees all the lock requests from their associated dice,
   * doesn't remove the lock request, just returns them to available for reestablishLocks()
   */
  protected void RelinquishLocksTemporarily() {
    foreach(DieLockRequest request in lockRequests) {
      if(request.lockedDie != null) {
        request.lockedDie.State = Die.DieState.Available;
        request.lockedDie = null;
      }
    }
    // Also clears every add request and resets all unlocked dice.
    ResetDicePool();
  }

  /**
   * DieAddRequestCreate - attempts to find a die that matches the type from the dice pool
   * and adds a representative object to the die add requests, right now the object is
   * the source of the notification, our method to remove the Die from the pool is to find
   * the source of the notification and remove that
   */
  protected void DieAddRequestCreate(Die.DieType typeToAdd, object source) {
    Die dieToAdd = null;
    foreach(Die testDie in allDice) {
      if(testDie.Type == typeToAdd) {
        dieToAdd = testDie;
        break;
      }
    }

    if(dieToAdd == null) {
      return;
    }
    List<object> tempList = new List<object>();
    if(addRequests.ContainsKey(dieToAdd) && addRequests[dieToAdd] != null) {
      tempList.AddRange(addRequests[dieToAdd]);
    }
    if(!tempList.Contains(source)) {
      tempList.Add(source);
    }
    addRequests[dieToAdd] = tempList;
    if(dieToAdd.State == Die.DieState.Available) {
      dieToAdd.State = Die.DieState.Added;
      dieToAdd.Result = Die.DieResult.EMPTY;
    }
  }
	
  /**
   * DieLockRequestRemove - removes our lock request that match the source and returns the
   * associated die to its initial state (if it exists) then tries to reassociate lock requests
   **/
  protected void DieLockRequestRemove(GameNotification theEvent) {
    object associatedSource = theEvent.Source;

    List<DieLockRequest> tempList = new List<DieLockRequest>();
    foreach(DieLockRequest request in lockRequests) {
      // Sources are compared by reference. After removal, pending requests pick up any unlocked
      // die of their type.
      if(request.source == associatedSource) {
        if(request.lockedDie != null) {
          if(request.lockedDie.Type == Die.DieType.Green) {
            request.lockedDie.State = Die.DieState.Rolling;
          } else {
            request.lockedDie.State = Die.DieState.Available;
          }
        }
      } else {
        tempList.Add(request);
      }
    }

    lockRequests = tempList;

    foreach (DieLockRequest request in lockRequests) {
      if(request.lockedDie == null) {
        foreach (Die detachedDie in allDice) {
          if(detachedDie.Type == request.dieTypeToLock && detachedDie.State != Die.DieState.Locked) {
            request.lockedDie = detachedDie;
            detachedDie.State = Die.DieState.Locked;
            break;
          }
        }
      }
    }
  }
#endregion

#region Public Methods

  /**
   * DiscardTerrorDice - Discard terror dice from the pool 
   */ 
   public void DiscardTerrorDice(GameNotification theEvent) {
      Debug.Log ("Discarding All Terror Dice");
       foreach (Die d in allDice) {
         // Only Rolling terror dice are discarded; Held ones are untouched.
         if (d.State == Die.DieState.Rolling && d.Result == Die.DieResult.TERROR) {
           d.State = Die.DieState.Used;
         }
       }
   }

   /**
    * RollingDicePoolHasTerror - returns whether there are any rolled terror dice in the rolling pool
    */
   public bool RollingDicePoolHasTerror () {
     foreach (Die d in this.allDice) {
       if (d.Result == Die.DieResult.TERROR &&
          d.State == Die.DieState.Rolling) {
         return true;
       }
     }
     return false;
   }

  /**
   * GetAllDice - returns a new list of all dice regardless of their state
   */
   public List<Die> GetAllDice() {
		// The list is a copy, but it holds the same Die objects, so state changes made through it
		// affect the pool.
		return new List<Die>(this.allDice);
	}	

  /**
   * GetAvailableDice - gets a list of Available dice from the pool, used for setting up dice pool display
   */
  public List<Die> GetAvailableDice() {
    List<Die> availableDice = new List<Die>();
    foreach (Die d in allDice) {
      if (d.State == Die.DieState.Available) {
        availableDice.Add(d);
      }
    }
    return availableDice;
  }

  /**
   * GetHeldDice - gets a list of Held dice from the pool, used for setting up hold dice display
   */
  public List<Die> GetHeldDice() {
    List<Die> heldDice = new List<Die>();
    foreach (Die d in allDice) {
      if (d.State == Die.DieState.Held) {
        heldDice.Add(d);
      }
    }
    return heldDice;
  }

  /**
   * GetRollingDicePool - used to setup Rolled dice pool display and Re-Roll dice pool display
   */
  public List<Die> GetRollingDicePool() {
    List<Die> rollingDice = new List<Die>();
    foreach (Die d in allDice) {
      // Added dice count as part of the rolling pool.
      if (d.State == Die.DieState.Rolling || d.State == Die.DieState.Added) {
        rollingDice.Add(d);
      }
    }
    return rollingDice;
  }

   /**
   * GetRollingTerrorDice - Get all the terror dice from the rolling pool
   */
  public List<Die> GetRollingTerrorDice() {
    List<Die> terror = new List<Die>();
    foreach (Die d in allDice) {
      if (d.State == Die.DieState.Rolling && d.Result == Die.DieResult.TERROR) {
        terror.Add(d);
      }
    }
    return terror;
  }

  /**
   * GetUsableDice - returns a list of Rolling and Held Dice, used by spends which can spend both types 
   * of dice (clues, horror, resources)
   */
  public List<Die> GetUsableDice() {
    List<Die> usableDice = new List<Die>();
    foreach (Die d in allDice) {
      if (d.State == Die.DieState.Rolling || d.State == Die.DieState.Held) {
        usableDice.Add(d);
      }
    }
    return usableDice;
  }

  /**
   * HoldDice - marks all the dice in the array as Held
   */
  public void HoldDice(List<Die> diceToHold) {
    foreach (Die d in diceToHold) {
      d.State = Die.DieState.Held;
    }
  }

  public void NewActiveLocation() {
    taskWasCompletedThisRoll = false;
  }

  /**
   * Resets back to initial state
   */
  public void ResetDicePool() {
    // removes existing dice add requests - doesn't reset dice based on lock requests
    this.addRequests.Clear();
    foreach (Die d in allDice) {
      if(d.Type == Die.DieType.Green) {
        if(d.State != Die.DieState.Locked) {
          d.State = Die.DieState.Added;
        }
      } else {
        if(d.State != Die.DieState.Locked) {
          d.State = Die.DieState.Available;
        }
      }
      
      d.Result = Die.DieResult.EMPTY;
    }
  }
  
  /**
   * RemoveAllDiceLocks - resets locks and returns all dice to the pool
   */
   public void RemoveAllDiceLocks() {
    // Reset the dice to add the dice back to the pool before emptying the lockrequests
     RelinquishLocksTemporarily();
     // Cleared only after the release, since the release walks lockRequests to free each locked
     // die.
     lockRequests.Clear();
   }
  
  /**
   * RemoveDieFromPool - Remove the argument die from the pool
   */  
  public void RemoveDieFromPool(Die toRemove) {
    // ResetDicePool returns a Lost die to the pool.
    toRemove.State = Die.DieState.Lost;
  }

  /**
   * RollDice - rolls all the dice in the Dice Pool
   */
  public void RollDice() {
    foreach (Die d in allDice) {
      d.Roll();      
    }
    taskWasCompletedThisRoll = false;
  }

  /**
   * ReRollDice - rolls the dice in the array and returns them to the Rolling state
   */
  public void ReRollDice(List<Die> toRoll) {
    // Only dice in this pool are rolled, and a die listed twice in toRoll is rolled once.
    foreach(Die d in allDice) {
      if (toRoll.Contains(d)) {
        d.Roll();
      }
    }  
  }
  
  public override string ToString() {
    string output = "DicePool: ";
    foreach(Die d in allDice) {
      output += "\n" + d;
    }
    return output;
  }

  /**
   * UseDice - marks the given dice as used
   */
  public void UseDice(List<Die> diceToUse) {
    foreach (Die d in diceToUse) {
      d.State = Die.DieState.Used;
    }
  }
  
  /**
   * DieLockRequestTypesWithSource - returns the die types of the lock requests made by the given source
   **/ 
  public List<Die.DieType> DieLockRequestTypesWithSource(object theSource) {
    List<Die.DieType> lockTypes = new List<Die.DieType>();
    foreach (DieLockRequest request in this.lockRequests) {
      if(request.source == theSource) {
        lockTypes.Add(request.dieTypeToLock);
      }
    }
    
    return lockTypes;
  }
  
#endregion Public Methods
}
