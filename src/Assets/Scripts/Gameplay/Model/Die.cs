/*
 * Models one six-faced die. Its type picks a face list at construction, and Roll draws a random
 * face from it. The Result and State setters post a DieStateChanged notification whenever the
 * value actually changes. A new die starts in the Added state with an EMPTY result. DieSorter
 * orders dice by result and then by type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Die {
  #region Constructors and Intializeres
  
  /**
   * Constructor
   */ 
  public Die(DieType newType) {
    curType = newType;
    switch (curType) {
      case DieType.Green:
        SetupGreen();
        break;
      case DieType.Red:
        SetupRed();
        break;
      case DieType.Yellow:
        SetupYellow();
        break;
      default:
        break;
    }   
  }

  #endregion Constructors and Intializers
  
  #region Member Variables and Properties
  public enum DieResult {
    INVESTIGATION4, INVESTIGATION3, INVESTIGATION2, INVESTIGATION1, LORE, TERROR, PERIL, WILD, EMPTY
  }
  
  public enum DieState {
    Available, Added, Rolling, Held, Lost, Used, Locked
  }
  
  public enum DieType {
    Green, Yellow, Red
  }
  
  private DieType curType;
  private DieResult curResult = DieResult.EMPTY;
  private bool rolledWild;
  /// <summary>
  /// Starting as Added lets Roll accept a new die at once, since Roll only acts on Rolling or Added
  /// dice.
  /// </summary>
  protected DieState curState = DieState.Added;
  protected List<DieResult> dieFaces = new List<DieResult>();

  public DieResult Result {
    get { 
      return curResult;
    }
    set {
      // Assigning the current value posts nothing, and the same holds for State.
      if(value != curResult) {
        this.ResultChanged(value);
      }
    }
  }
  
  public DieType Type {
    get { 
      return curType;
    }
  }
  
  public DieState State {
    get { 
      return curState; 
    }
    set {
      if(value != curState) {
        this.StateChanged(value);
      }
    }
  }
  
  public List<DieResult> Faces {
    get {
      return new List<DieResult>(dieFaces);
    }
  }

  public bool RolledWild {
    get {
      return this.rolledWild;
    }
  }
  #endregion Member Variables and Properties
  
  #region Member Functions
    
  /**
   * Roll - Rolls the dice given it is one of the 'available' types
   */
  public void Roll() {
    // Dice in any other state (Available, Held, Locked, Used, Lost) keep their previous result
    // when Roll is called.
    if (curState == DieState.Rolling || curState == DieState.Added ) {
      // The int overload of Random.Range excludes its upper bound, so with six faces the index
      // runs from 0 to 5.
      int result = Random.Range(0, dieFaces.Count);
      // These fields are written directly, bypassing the setters, so a roll posts no
      // DieStateChanged notification.
      curResult = dieFaces[result];
      if (curResult == DieResult.WILD) {
        rolledWild = true;
      } else {
        rolledWild = false;
      }
      curState = DieState.Rolling;
    } 
  }
  
  protected void SetupRed() {
    dieFaces.Clear();
    // The order shouldn't matter, but keep the order the same as the Yellow Die
    dieFaces.Add(DieResult.WILD);
    dieFaces.Add(DieResult.INVESTIGATION2);
    dieFaces.Add(DieResult.INVESTIGATION3);
    dieFaces.Add(DieResult.INVESTIGATION4);
    dieFaces.Add(DieResult.PERIL);
    dieFaces.Add(DieResult.LORE);
  }

  protected void SetupYellow() {
    dieFaces.Clear();
    dieFaces.Add(DieResult.INVESTIGATION1);
    dieFaces.Add(DieResult.INVESTIGATION2);
    dieFaces.Add(DieResult.INVESTIGATION3);
    dieFaces.Add(DieResult.INVESTIGATION4);
    dieFaces.Add(DieResult.PERIL);
    dieFaces.Add(DieResult.LORE);
  }
  
  protected void SetupGreen() {
    dieFaces.Clear();
    dieFaces.Add(DieResult.INVESTIGATION1);
    dieFaces.Add(DieResult.INVESTIGATION2);
    dieFaces.Add(DieResult.INVESTIGATION3);
    dieFaces.Add(DieResult.TERROR);
    dieFaces.Add(DieResult.PERIL);
    dieFaces.Add(DieResult.LORE);
  }

  protected void ResultChanged(DieResult newResult) {
    DieResult old = curResult;
    curResult = newResult;
    // Result and state changes post the same notification type, with the die as source and the
    // previous value cast to int as data. That data is a DieResult or a DieState depending on
    // which changed.
    GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.DieStateChanged,
      (int)old), this);
  }

  protected void StateChanged(DieState newState) {
    DieState old = curState;
    curState = newState;
    GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.DieStateChanged,
      (int)old), this);
  }
  
  
  #endregion Member Functions
}

/**
* Custom comparer for dice: orders by result, and by die type where the results are equal.
*/
public class DieSorter : Comparer<Die> {
 
  public override int Compare(Die x, Die y) {
    // For example, a green and a red die both showing LORE compare by type, and green (0) sorts
    // before red (2); equal results of the same type return 0. Otherwise the lower result index
    // sorts first, so INVESTIGATION4 precedes EMPTY.
    if(x.Result == y.Result && x.Type != y.Type) {
      return ((int)x.Type).CompareTo((int)y.Type);
    }
    return ((int)x.Result).CompareTo((int)y.Result);
  }
} 
