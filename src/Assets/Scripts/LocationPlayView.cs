using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//
// LocationPlayView is a 3d view object that represents the full play
// view for the current location. This includes not only the location but
// also all the currently active requirements at the location, as well
// as any in-hand requirements that can be played on this location.
//
// The design of the view should not include any user-initiated action,
// but rather rely on cues sent by the LocationPlayViewController which
// is in charge of all user-initiated actions.
//
public class LocationPlayView : MonoBehaviour {
	//
	// PUBLIC DATA
	//
	public TaskView[] taskViews;
	public MeshFilter meshBG;				// only background should be in mesh
	public Material matBackground;			// only source material for background mesh
	public SpriteText textIntroText;		// intro text, generally shows name of location
	
	//
	// PRIVATE DATA
	//
	private Location modelLocation;

	// constants
	private const float kIntroTextHideX = 31;
	private const float kIntroTextShowX = -11;
	private const float kIntroTextDriftX = -12;
	
	// task views layout constants
	private const float kButtonInfoEndPosY = 6.4f;
	private const float kButtonInfoStartPosY = -3;
	private const float kTaskOffsetZ = -10;
	
	//
	// PUBLIC METHODS
	//

	// Called by parent object to show this Task is active, showing its info
	public void ActivateTask(TaskView toActivate) {
		foreach(TaskView curView in taskViews) {
			
			// selected task
			if (curView == toActivate) {
				curView.SetTaskSelectionState(TaskView.TaskSelectionState.Selected);
			}
			
			// everything else set all to not selected
			else {
				curView.SetTaskSelectionState(TaskView.TaskSelectionState.NotSelected);
			}
		}
	}
	
	// Called by parent object to animate this Task being completed
	public void CompleteTask(Task toComplete, TaskView.TaskDelegate toCallbackWith) {

		foreach(TaskView curView in taskViews) {
			
			// complete the matching task
			if (curView.ModelObject == toComplete) {
				curView.CompleteTask(toCallbackWith);
			}
			else {
				curView.SetTaskSelectionState(TaskView.TaskSelectionState.NoneSelected);
			}
		}
	}

	// Called by parent object to animate this Task being completed without negative effect
	public void CompleteTaskWithoutNegatives(Task toComplete, TaskView.TaskDelegate toCallbackWith) {
		
		foreach(TaskView curView in taskViews) {
			
			// complete the matching task
			if (curView.ModelObject == toComplete) {
				curView.CompleteTaskWithoutNegativeEffects(toCallbackWith);
			}
			else {
				curView.SetTaskSelectionState(TaskView.TaskSelectionState.NoneSelected);
			}
		}
	}
	
	public void ShowAllTasks(bool animated) {
		foreach(TaskView curView in taskViews) {
			if (curView.gameObject.active) {
				curView.ShowTaskAnimated(animated);
			}
		}
	}
	
	public void HideAllTasks(bool animated) {
		foreach(TaskView curView in taskViews) {
			if (curView.gameObject.active) {
				curView.HideTaskAnimated(animated);
			}
		}
	}

	public void StartEnterLocationAnimation() {
		StartCoroutine(CoroutineEnterLocation());
	}
	
	public void DarkenBackground(float animDur) {
		StartCoroutine(CoroutineDarkenBackground(animDur));
	}

	// Called by parent object to deactivate all information about being selected
	public void DeactivateTasks() {
		foreach(TaskView curView in taskViews) {
			curView.SetTaskSelectionState(TaskView.TaskSelectionState.NoneSelected);
		}
	}

	// Called by parent object to sets which tasks are enabled
	public void SetAllTasksEnabled(bool isEnabled) {
		// need to handle a location's strict task order, in which case we only
		// want to enable the task with the lowest or equal task order
		bool enabledNextTask = false;
		foreach(TaskView curView in taskViews) {
			if (isEnabled && curView.TaskOrder >= 0 && curView.ModelObject != null && curView.ModelObject.IsPendingComplete == false) {
				if (enabledNextTask == false) {
					curView.SetEnabled(true);
					enabledNextTask = true;
				}
				else {
					curView.SetEnabled(false);
				}
			}
			else {
				curView.SetEnabled(isEnabled);
			}
		}
	}

	// Given a task index returns the model object at the index
	public Task GetTaskModel(int taskIndex) {
		return taskViews[taskIndex].ModelObject;
	}

	public void LoadLocation(Location toLoad) {
		// validate
		if (toLoad == null) {
			return;
		}

		// store information
		modelLocation = toLoad;
		
		// load intro text and hide it to initial state
		textIntroText.Text = toLoad.Name;
		Vector3 introPos = textIntroText.transform.localPosition;
		introPos.x = kIntroTextHideX;
		textIntroText.transform.localPosition = introPos;

		// load correct background
		LoadBackground(toLoad.ID);
		SetBackgroundFullColor();
		
		// load location tasks
		LoadTasks(toLoad);
		
		// layout tasks
		LayoutTasks(false);
	}

	public void Task1Tapped() {
		LocationPlayViewController controller = GameObject.FindGameObjectWithTag(LocationPlayViewController.kTag).GetComponent<LocationPlayViewController>();
		controller.TaskTapped(taskViews[0]);
	}

	public void Task2Tapped() {
		LocationPlayViewController controller = GameObject.FindGameObjectWithTag(LocationPlayViewController.kTag).GetComponent<LocationPlayViewController>();
		controller.TaskTapped(taskViews[1]);
	}

	public void Task3Tapped() {
		LocationPlayViewController controller = GameObject.FindGameObjectWithTag(LocationPlayViewController.kTag).GetComponent<LocationPlayViewController>();
		controller.TaskTapped(taskViews[2]);
	}

	public void Task4Tapped() {
		LocationPlayViewController controller = GameObject.FindGameObjectWithTag(LocationPlayViewController.kTag).GetComponent<LocationPlayViewController>();
		controller.TaskTapped(taskViews[3]);
	}

	public void Task5Tapped() {
		LocationPlayViewController controller = GameObject.FindGameObjectWithTag(LocationPlayViewController.kTag).GetComponent<LocationPlayViewController>();
		controller.TaskTapped(taskViews[4]);
	}

	// Called by parent object to load most recent state of resources
	public void LoadTextures() {
		if (modelLocation != null) {
			LoadBackground(modelLocation.ID);
		}

		foreach(TaskView curView in taskViews) {
			curView.LoadTextures();
		}
	}

	// Called by parent object to unload prior loaded resources
	public void UnloadTextures() {
		matBackground.mainTexture = null;
	}

	// Lays out the current tasks as best as possible
	public void LayoutTasks(bool isAnimated) {
		
		List<Task> modelTasks = modelLocation.Tasks;
		List<Task> validTasks = new List<Task>();
		foreach(Task curModelTask in modelTasks) {
			if (curModelTask.IsPendingComplete == true || curModelTask.IsEmptyMonsterTask) {
				continue;
			}
			validTasks.Add(curModelTask);
		}

		// now find layout information and set
		int taskViewLayoutIndex = 0;
		Vector3 newPos = new Vector3();
		float newScale = 1;
		foreach(Task curModelTask in modelTasks) {
			if (validTasks.Contains(curModelTask)) {
				newPos = TaskLayoutGetStartPositionForTask(validTasks.Count, taskViewLayoutIndex);
				newScale = TaskLayoutGetScaleForTask(validTasks.Count, taskViewLayoutIndex);
				
				// now find task view to layout
				foreach(TaskView taskView in taskViews) {
					if (taskView.ModelObject == curModelTask) {
						taskView.SetDefaultPosition(newPos, isAnimated);
						taskView.SetDefaultScale(newScale, isAnimated);
						break;
					}
				}
				
				// increment
				taskViewLayoutIndex++;
			}
		}
	}

	//
	// PROTECTED METHODS
	//
	
	protected IEnumerator CoroutineEnterLocation() {
		// make sure text is clear
		textIntroText.SetColor(new Color(1, 1, 1, 1));
		
		// get start and end positions as well as drift
		Vector3 startPos = textIntroText.transform.localPosition;
		startPos.x = kIntroTextHideX;
		
		Vector3 endPos = startPos;
		endPos.x = kIntroTextShowX;
		
		Vector3 driftPos = startPos;
		driftPos.x = kIntroTextDriftX;
		
		// animate in text
		AnimatePosition.Do(textIntroText.gameObject, EZAnimation.ANIM_MODE.FromTo, startPos, endPos, EZAnimation.linear, 0.5f, 0, null, null);
		
		// animate drift
		AnimatePosition.Do(textIntroText.gameObject, EZAnimation.ANIM_MODE.FromTo, endPos, driftPos, EZAnimation.linear, 3, 0.51f, null, null);
		
		// hide text from view
		FadeText.Do(textIntroText, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0), EZAnimation.linear, 0.5f, 2.5f, null, null);
		
		// play sound effect
		yield return new WaitForSeconds(0.45f);
		AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayEnterTextHit);
	}

	protected IEnumerator CoroutineDarkenBackground(float animDur) {
		// time started
		float startTime = Time.time;

		// get the mesh
		Mesh meshImageBG = meshBG.mesh;

		// walk it until done
		while (Time.time - startTime < animDur) {

			// calculate current color
			float colorVal = EZAnimation.linear(Time.time - startTime, 1, -0.5f, animDur);

			// now populate colors array
			Color[] newMeshColors;
			if (meshImageBG.colors.Length == 0) {
				newMeshColors = new Color[meshImageBG.vertices.Length];
			}
			else {
				newMeshColors = new Color[meshImageBG.colors.Length];
			}

			for (int i = 0; i < newMeshColors.Length; i++) {
				newMeshColors[i] = new Color(colorVal, colorVal, colorVal, 1);
			}

			// store back
			meshImageBG.colors = newMeshColors;
			yield return null;
		}
	}

	protected void SetBackgroundFullColor() {
		// get the mesh
		Mesh meshImageBG = meshBG.mesh;
		
		// now populate colors array
		Color[] newMeshColors;
		if (meshImageBG.colors.Length == 0) {
			newMeshColors = new Color[meshImageBG.vertices.Length];
		}
		else {
			newMeshColors = new Color[meshImageBG.colors.Length];
		}
		
		for (int i = 0; i < newMeshColors.Length; i++) {
			newMeshColors[i] = new Color(1, 1, 1, 1);
		}
		
		// store back
		meshImageBG.colors = newMeshColors;
	}

	protected Location CreateTestLocation() {

		// requirements
		string locName										= Localization.GetString(Localization.StringKey.Location_StayAwayFromTheWindows_Name);
		string locFlavor									= Localization.GetString(Localization.StringKey.Location_StayAwayFromTheWindows_Flavor);
		int locDifficulty									= 2;
		bool locIsClosed									= false;
		bool locStrictOrder									= false;
		List<Task> locTasks									= new List<Task>();

		// Test Requirement1
		List<RollRequirement> locTestTests1					= new List<RollRequirement>();
		locTestTests1.Add(new RollRequirement(RollRequirement.RollType.Investigation, 8));
		List<GameNotification> locTestResults1				= new List<GameNotification>();
		locTasks.Add(new Task(Task.MonsterStatus.None, locTestTests1, locTestResults1));
		
		// Test Requirement2
		locTestTests1										= new List<RollRequirement>();
		locTestTests1.Add(new RollRequirement(RollRequirement.RollType.Peril));
		locTestTests1.Add(new RollRequirement(RollRequirement.RollType.Peril));
		locTestResults1										= new List<GameNotification>();
		locTasks.Add(new Task(Task.MonsterStatus.None, locTestTests1, locTestResults1));
		
		// Location results
		List<GameNotification> locEffects					= new List<GameNotification>();
		locEffects.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		locEffects.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));

		// Location penalties
		List<GameNotification> locFails						= new List<GameNotification>();
		locFails.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		locFails.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		locFails.Add(new GameNotification(GameNotification.GameNotificationType.Doom));
		locFails.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));

		// Location monster
		LocationEffect locMonsterEff							= null;
			
		// now create location
		return new Location(Location.LocationID.StayAwayFromTheWindows, locName, locFlavor, locDifficulty, locIsClosed, locStrictOrder, locTasks, locEffects, locFails, locMonsterEff);
	}
	
	protected void HideAllTasks() {
		foreach (TaskView taskView in taskViews) {
			taskView.gameObject.SetActiveRecursively(false);
		}
	}
	
	protected void LoadBackground(Location.LocationID idToLoad) {
		string uriToBackgroundTexture = QuickIconView.ConvertLocationToResourceBGPath(idToLoad);

		ResourceWrapper.Instance.SetMaterialTexture(uriToBackgroundTexture, matBackground);
	}

	protected void LoadBackground(AncientOne.AncientOneID idToLoad) {
		string uriToBackgroundTexture = "AncientOnes/";
		
		// then append
		switch (idToLoad) {
		case AncientOne.AncientOneID.Azathoth:
			uriToBackgroundTexture += "Azathoth";
			break;
			
		case AncientOne.AncientOneID.Cthulhu:
			uriToBackgroundTexture += "Cthulhu";
			break;
			
		case AncientOne.AncientOneID.Hastur:
			uriToBackgroundTexture += "Hastur";
			break;
			
		case AncientOne.AncientOneID.Ithaqua:
			uriToBackgroundTexture += "Ithaqua";
			break;
			
		case AncientOne.AncientOneID.Nyarlathotep:
			uriToBackgroundTexture += "Nyarlathotep";
			break;
			
		case AncientOne.AncientOneID.ShubNiggurath:
			uriToBackgroundTexture += "ShubNiggurath";
			break;
			
		case AncientOne.AncientOneID.Yig:
			uriToBackgroundTexture += "Yig";
			break;
			
		case AncientOne.AncientOneID.YogSothoth:
			uriToBackgroundTexture += "YogSothoth";
			break;
		}

		ResourceWrapper.Instance.SetMaterialTexture(uriToBackgroundTexture, matBackground);
	}
	
	protected void LoadTasks(Location toLoad) {
		
		// hide all tasks
		HideAllTasks();
		
		// load and show all location tasks
		int curTaskViewIndex = 0;
		int taskOrder = -10;
		if (toLoad.StrictOrder) {
			taskOrder = 1;
		}
		List<Task> locTasks = toLoad.Tasks;
		foreach(Task curTask in locTasks) {
			if (curTask.IsEmptyMonsterTask) {
				continue;
			}
			
			// get the task and make sure enabled
			TaskView curTaskView = taskViews[curTaskViewIndex];
			curTaskView.gameObject.SetActiveRecursively(true);
			
			// load the requirement
			curTaskView.LoadModel(curTask, taskOrder++, toLoad.ID, curTaskViewIndex);
			
			// increment the count
			curTaskViewIndex++;
		}
	}

	// Returns the scale that the current task should appear with
	// This is called on every layout, and is based on the number of tasks and the
	// task index. It is the same as the prefab at startup.
	protected float TaskLayoutGetScaleForTask(int numTasks, int taskIndex) {
		switch (numTasks) {
		case 1:
			return TaskView.kLargeScaleSize;
			
		case 2:
			return 1.5f;
			
		case 3:
			return 1.25f;
			
		case 4:
			return 1.1f;

		case 5:
		default:
			return 1;
		}
	}

	// Returns the position (local space) that the current task should appear in
	// This is called on every layout, and is based on the number of tasks and the
	// task index. It is the same as the prefab at startup.
	protected Vector3 TaskLayoutGetStartPositionForTask(int numTasks, int taskIndex) {
		
		// special cases
		if (numTasks == 1) {
			return TaskView.selectedPosition;
		}
		else if (numTasks == 2) {
			if (taskIndex == 0) {
				return new Vector3(-6, -2, kTaskOffsetZ);
			}
			else {
				return new Vector3(5, -2, kTaskOffsetZ + 0.5f);
			}
		}
		else if (numTasks == 3) {
			switch (taskIndex) {
			case 0:
				return new Vector3(-6.5f, 0.5f, kTaskOffsetZ);
			case 1:
				return new Vector3(6.5f, 0.5f, kTaskOffsetZ + 0.5f);
			case 2:
				return new Vector3(0, -4.8f, kTaskOffsetZ + 1);
			}
		}
		else if (numTasks == 4) {
			switch (taskIndex) {
			case 0:
				return new Vector3(-3, 1, kTaskOffsetZ);
			case 1:
				return new Vector3(6, 1, kTaskOffsetZ + 0.5f);
			case 2:
				return new Vector3(-6.5f, -5, kTaskOffsetZ + 1);
			case 3:
				return new Vector3(1, -5, kTaskOffsetZ + 1.5f);
			}
		}
		else if (numTasks == 5) {
			switch (taskIndex) {
			case 0:
				return new Vector3(-4.5f, 1, kTaskOffsetZ);
			case 1:
				return new Vector3(2.5f, 1, kTaskOffsetZ + 0.5f);
			case 2:
				return new Vector3(-7.5f, -5.1f, kTaskOffsetZ + 1);
			case 3:
				return new Vector3(-1, -5.1f, kTaskOffsetZ + 1.5f);
			case 4:
				return new Vector3(5.5f, -5.1f, kTaskOffsetZ + 2);
			}
		}
		return new Vector3();
	}

	// Returns the position (local space) that the current task should appear in
	// when shrunk, based on the number of tasks and the task index.
	protected Vector3 TaskLayoutGetShrinkPositionForTask(int numTasks, int taskIndex) {
		
		// special cases
		if (numTasks == 1) {
			return TaskView.selectedPosition;
		}
		else if (numTasks == 2) {
			if (taskIndex == 0) {
				return new Vector3(-7.5f, 2, kTaskOffsetZ);
			}
			else {
				return new Vector3(7.5f, 2, kTaskOffsetZ);
			}
		}
		return new Vector3();
	}
}
