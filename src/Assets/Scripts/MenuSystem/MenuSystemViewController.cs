/*
 * Drives the main menu scene. It switches between the main panel, the investigator picker and the
 * help screen by moving the camera to whichever panel is active, and hides each switch behind a
 * black wipe sprite that slides or fades away. Textures are attached to two shared materials on a
 * delayed first Update and again on resume from pause. Panel switches unload the other view and
 * then call Resources.UnloadUnusedAssets. Starting a game hands settings to GameModel, unloads
 * both views and loads the next scene. curWipeAnimation tracks the single running wipe and is
 * cleared when that wipe ends.
 */
using UnityEngine;
using System.Collections;

public class MenuSystemViewController : MonoBehaviour
{
    public static string kTag = "MenuSystemViewController";
    
    public const float kWipeDuration = 0.5f;

    private const string kMenuIconsResourcePath = "Textures/MainMenuIcons";
    private const string kSideBarResource = "Textures/MainMenuSideBarBG";
    private const float kCameraOffset = -5f;
    
    public MenuMainPanelView mainPanelView;
    public MenuInvestigatorPickView investigatorPanelView;
    public HelpViewController helpPanel;
    public PackedSprite imageWipePanel;
    
    private EZAnimation curWipeAnimation;

    public MainMenuDialog dialogMainMenu;
    
    public Material matMenuIcons;
    public Material matSideBar;
    
    /// <summary>
    /// The wipe sprite sits at x 40 when parked to the right and at x 0 when covering the view.
    /// Both positions keep z at 1.01.
    /// </summary>
    private Vector3 wipeRightPos = new Vector3(40, 0f, 1.01f);
    private Vector3 wipeCenterPos = new Vector3(0, 0f, 1.01f);
    
    /// <summary>
    /// A positive value means the first display is still pending. Update sets it to -1 once that
    /// display has run.
    /// </summary>
    private float startScreenTime;

    private void Awake()
    {
        // start music before all the other objects to ensure when fading in is noticed
        AudioManager.Instance.PlayMusic(AudioManager.AudioMusicPhase.MainMenu);
        
        // setting it off to save a little time
        dialogMainMenu.gameObject.SetActiveRecursively(false);
    }
    
    private void Start()
    {
        startScreenTime = Time.time + 0.1f;
    }
    
    private void Update()
    {
        // This fires on the first frame after Start time plus 1.1 seconds. If Start runs at 2.0,
        // startScreenTime is 2.1 and the panel appears once Time.time passes 3.1.
        if (startScreenTime > 0.0f && Time.time > (startScreenTime + 1.0f))
        {        
            LoadTextures();
            
            ShowMainPanel();
            
            // A negative value stops this block from running again on later frames.
            startScreenTime = -1.0f;
        }
    }
    
    // called anytime app gets suspended or its resumed
    private void OnApplicationPause(bool isPaused)
    {
        if (isPaused == false)
        {
            // On resume, textures are attached to the materials again. Then only the panels that
            // are currently active reload their views.
            LoadTextures();
            
            if (investigatorPanelView.gameObject.active)
            {
                investigatorPanelView.LoadView();
            }
            
            if (mainPanelView.gameObject.active)
            {
                mainPanelView.LoadTextures();
            }
            
            Resources.UnloadUnusedAssets();            
        }
    }

//------------------------------------------------------------------------------    
    
    public void ShowInvestigatorPanel()
    {
        // ShowPanel hides both panels before activating this one, so the load and unload calls
        // below act on panels whose active state is already set.
        ShowPanel(investigatorPanelView.gameObject);
        
        investigatorPanelView.LoadView();
        
        mainPanelView.UnloadView();
        
        Resources.UnloadUnusedAssets();        
    }
    
    public void ShowMainPanel()
    {
        ShowPanel(mainPanelView.gameObject);
        
        investigatorPanelView.UnloadView();
        
        mainPanelView.LoadView();
        
        // Slides the black cover from the centre to the right, revealing the main panel that was
        // just shown.
        WipeToRight();
        
        Resources.UnloadUnusedAssets();        
    }
    
    public void GoToHelp()
    {
        helpPanel.gameObject.SetActiveRecursively(true);

        Resources.UnloadUnusedAssets();
        
        MoveCameraToWorldPos(helpPanel.transform.position);
                
        // The handler is subscribed on every visit and removed in CoroutineLeavingHelpWindow. If
        // visits do not alternate with closing, the handler runs more than once per close.
        helpPanel.Close += HelpPanelClosed;
        
        helpPanel.PopulateList();
        helpPanel.PrevTopic();        
        
        WipeFade();
    }

    public void StartGameFromSaveState()
    {
        GameModel.Instance.GameStateLoad();

        mainPanelView.UnloadView();
        investigatorPanelView.UnloadView();

        Resources.UnloadUnusedAssets();
        
        // Scene names are plain strings and must match scenes included in the build.
        Application.LoadLevel("Loading");
    }

    public void StartGameWithMenuSettings()
    {
        // The AncientOne is always Azathoth here; only the investigators come from the picker.
        GameModel.Instance.StartNewGame(AncientOne.AncientOneID.Azathoth, investigatorPanelView.GetSelectedInvestigatorsList());

        mainPanelView.UnloadView();
        investigatorPanelView.UnloadView();

        Resources.UnloadUnusedAssets();

        Application.LoadLevel("IntroNew");
    }
    
    public void WipeFade()
    {
        PrepareWipeAnimation();

        // Fades the cover from opaque black to transparent with cubic easing over kWipeDuration.
        // The hidden callback then deactivates the sprite so it stops drawing.
        curWipeAnimation = FadeSprite.Do(imageWipePanel, EZAnimation.ANIM_MODE.FromTo, 
            new Color(0,0,0,1.0f), new Color(0,0,0,0.0f), EZAnimation.cubicOut, kWipeDuration, 0.0f, null, AnimationDelegateWipeDoneHidden);
    }

    public void WipeToCenterFromRight()
    {
        PrepareWipeAnimation();
        
        // Ends with the cover centred and active. Its done callback only clears the reference, so
        // the screen stays covered until another wipe runs.
        curWipeAnimation = AnimatePosition.Do(imageWipePanel.gameObject,
            EZAnimation.ANIM_MODE.FromTo,
            wipeRightPos, wipeCenterPos, EZAnimation.linear, kWipeDuration, 0, null, AnimationDelegateWipeDone);
    }
    
    public void WipeToRight()
    {
        PrepareWipeAnimation();
        
        curWipeAnimation = AnimatePosition.Do(imageWipePanel.gameObject,
            EZAnimation.ANIM_MODE.FromTo,
            wipeCenterPos, wipeRightPos,
            EZAnimation.linear, kWipeDuration, 0, null, AnimationDelegateWipeDone);        
    }
    
//----------------------------------------------------    
    
    protected IEnumerator CoroutineLeavingHelpWindow()
    {
        // The fade starts before the help panel is hidden and the camera moves, so the swap
        // happens under the black cover.
        WipeFade();
        
        helpPanel.gameObject.SetActiveRecursively(false);
        
        helpPanel.CleanupMemory();
        
        helpPanel.gameObject.SetActiveRecursively(false);
        
        MoveCameraToWorldPos(mainPanelView.transform.position);        
        
        // Pairs with the subscription made in GoToHelp.
        helpPanel.Close -= HelpPanelClosed;

        // Waits for the fade to finish, then yields on the unload operation so the coroutine ends
        // only after the unload completes.
        yield return new WaitForSeconds(kWipeDuration);
        
        yield return Resources.UnloadUnusedAssets();                
    }
    
    /// <summary>
    /// Every wipe starts from an active, opaque black cover, which hides any camera move made right
    /// after it.
    /// </summary>
    protected void PrepareWipeAnimation()
    {
        imageWipePanel.gameObject.SetActiveRecursively(true);
        
        // stoping last animation to start this one now
        if (null != curWipeAnimation)
        {
            // Ends the running animation so two animations never drive the wipe sprite at once.
            curWipeAnimation.End();
        }
        
        imageWipePanel.SetColor(new Color(0,0,0,1.0f));

        curWipeAnimation = null;
    }
    
    protected void HelpPanelClosed()
    {
        StartCoroutine(CoroutineLeavingHelpWindow());
    }
    
    protected void MoveCameraToWorldPos(Vector3 worldPos)
    {
        Vector3 pos = worldPos;
        // The camera sits 5 units toward negative z from the target. A panel at (10, 0, 0) puts
        // the camera at (10, 0, -5).
        pos.z += kCameraOffset;
        
        Camera.mainCamera.transform.position = pos;
    }
    
    protected void AnimationDelegateWipeDone(EZAnimation anim)
    {
        // Clearing the reference keeps PrepareWipeAnimation from ending an animation that has
        // already finished.
        curWipeAnimation = null;
    }
    
    protected void AnimationDelegateWipeDoneHidden(EZAnimation anim)
    {
        curWipeAnimation = null;
        
        // Deactivation happens only after the fade completes, so the cover vanishes once it is
        // fully transparent.
        imageWipePanel.gameObject.SetActiveRecursively(false);
    }
    
    protected void ShowPanel(GameObject panel)
    {
        // Both panels are hidden first so that only the requested one ends up active.
        mainPanelView.gameObject.SetActiveRecursively(false);
        investigatorPanelView.gameObject.SetActiveRecursively(false);        
        
        MoveCameraToWorldPos(panel.transform.position);        
        
        panel.SetActiveRecursively(true);        
    }
    
    protected void LoadTextures()
    {        
        // Attaches textures from the two resource paths to the shared materials.
        ResourceWrapper.Instance.SetMaterialTexture(kMenuIconsResourcePath, matMenuIcons);
        ResourceWrapper.Instance.SetMaterialTexture(kSideBarResource, matSideBar);
    }
    
    protected void UnloadTextures()
    {
        matMenuIcons.mainTexture = null;
        matSideBar.mainTexture = null;
    }
}
