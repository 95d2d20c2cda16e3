
/// <summary>
/// Keeps a counter that each ClockAdvance notification raises by 3. Reaching 12 posts Midnight and
/// resets the counter to 0, so 9 plus 3 gives Midnight and then 0. A DoomClockChanged notification
/// follows every advance. Creating a new clock first unregisters the previous instance's listener,
/// so only the newest clock reacts; removal with a fresh delegate works because delegates compare
/// by target and method. Save and Load store the counter in PreviewLabs.PlayerPrefs under a fixed
/// key, and Load posts no change notification.
/// </summary>
public class DoomClock 
{
  private const int kClockAdvanceAmt = 3;  
  private const int kClockResetAmt = 12;  
  private const string kKeyClockValue = "ESDoomClock"; // the player pref key

  private int curClock;

  private static DoomClock myInstance;

  private GameNotification lingeringMythosEvent;

  public DoomClock () 
  {
    if(DoomClock.myInstance != null) 
    {
      DoomClock.myInstance.RemoveEventListeners();
    }
    
    DoomClock.myInstance = this;

    AddEventListeners();
  }
	
  public int Value {
    get { 
      return this.curClock;
    }
  }

  public void ListenerAdvanceClock(GameNotification advanceEvent) {
    
    curClock += kClockAdvanceAmt;
    if (curClock >= kClockResetAmt) {      
      GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.Midnight), this);
      curClock = 0;
    }   
    // For changes as necessary
    GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.DoomClockChanged), this);
  }

  // Simple method to store the doom clock state in the PlayerPrefs
  public void Save() {
    PreviewLabs.PlayerPrefs.SetInt(DoomClock.kKeyClockValue, curClock);
  }

  // Simple method to retrieve the doom clock state from the PlayerPrefs
  public void Load() {
    curClock = PreviewLabs.PlayerPrefs.GetInt(DoomClock.kKeyClockValue);
  }

  protected void AddEventListeners()
  {
    GameNotificationProcessor.Instance.AddEventListener(GameNotification.GameNotificationType.ClockAdvance, 
      new GameNotificationProcessor.GameNotificationListener(ListenerAdvanceClock));
  }

  protected void RemoveEventListeners()
  {
    GameNotificationProcessor.Instance.RemoveEventListener(GameNotification.GameNotificationType.ClockAdvance, 
      new GameNotificationProcessor.GameNotificationListener(ListenerAdvanceClock));
  }
}
