/*
 * Converts game identifiers into sprite animation names or resource path strings, and plays the
 * animations on PackedSprite components. The identifiers are inventory items, investigators,
 * Ancient Ones, monsters, die lock colors, locations and notification types. The instance LoadIcon
 * overloads send the converted name straight to the icon field. The static overloads take any
 * PackedSprite and route through StartAnimForPackedSprite, which drops empty names and null
 * sprites and activates the object while the animation is set. Animation converters log a warning
 * and return string.Empty for an ID they don't map. Path builders return whatever prefix they had
 * built by then, some with a warning and some silently.
 */
using UnityEngine;

public class QuickIconView : MonoBehaviour
{
	public static string kVortexAnimation = "Vortex";
	/// <summary>
	/// The sprite that the instance LoadIcon overloads and Visible act on. It must be assigned
	/// before any of them is called.
	/// </summary>
	public PackedSprite icon;
	
	/// <summary>
	/// Maps the item's ID through ConvertInventoryItemToAnimation and plays the result on icon.
	/// Unlike the static overload, it does not skip an empty name from an unmapped ID and does not
	/// toggle the object's active state.
	/// </summary>
	public void LoadIcon(InventoryItem toLoad)
	{
		string animToPlay = ConvertInventoryItemToAnimation(toLoad.ID);
		icon.PlayAnim(animToPlay);
	}
	
	/// <summary>
	/// Same pattern for an Ancient One: its ID goes through ConvertAncientOneToAnimation and the
	/// result is played on icon.
	/// </summary>
	public void LoadIcon(AncientOne toLoad)
	{
		string animToPlay = ConvertAncientOneToAnimation(toLoad.ID);
		icon.PlayAnim(animToPlay);
	}
	
	/// <summary>
	/// Same pattern for an investigator, using ConvertInvestigatorToAnimName. An INVALID ID still
	/// yields a name here ("EmptyInvestigator").
	/// </summary>
	public void LoadIcon(Investigator toLoad)
	{
		string animToPlay = ConvertInvestigatorToAnimName(toLoad.ID);
		icon.PlayAnim(animToPlay);
	}
	
	/// <summary>
	/// Same pattern for a monster, using ConvertMonsterToAnimName.
	/// </summary>
	public void LoadIcon(Monster toLoad)
	{
		string animToPlay = ConvertMonsterToAnimName(toLoad.ID);
		icon.PlayAnim(animToPlay);
	}
	
	/// <summary>
	/// Takes the die type itself rather than an object with an ID, and maps it through
	/// ConvertDieLockTypeToAnimName.
	/// </summary>
	public void LoadIcon(Die.DieType typeToLoad)
	{
		string animToPlay = ConvertDieLockTypeToAnimName(typeToLoad);
		icon.PlayAnim(animToPlay);
	}
	
	/// <summary>
	/// Takes the notification type directly and maps it through ConvertNotificationToAnimation.
	/// </summary>
	public void LoadIcon(GameNotification.GameNotificationType toLoad)
	{
		string animToPlay = ConvertNotificationToAnimation(toLoad);
		icon.PlayAnim(animToPlay);
	}
	
	/// <summary>
	/// Hide takes the opposite sense, so Visible(true) calls icon.Hide(false).
	/// </summary>
	public void Visible(bool isVisible)
	{
		icon.Hide(!isVisible);
	}
	
	// static helpers
	public static void StartAnimForPackedSprite(string toPlay, PackedSprite sprite)
	{
		// Every converter in this class returns string.Empty when it can't map an ID. This guard
		// turns that case, or a missing sprite, into a silent no-op.
		if(toPlay == string.Empty || sprite == null)
		{
			return;	
		}
		
		// we need to make sure the object is active to guarantee that the paused state is updated
		bool isActive = sprite.gameObject.active;
		sprite.gameObject.active = true;
		sprite.PlayAnim(toPlay);
		// Puts the saved flag back, so an object that was inactive stays inactive after its
		// animation has been set.
		sprite.gameObject.active = isActive;
	}
	
	/// <summary>
	/// Static twin of the instance item overload that works on a caller-supplied sprite. For
	/// example, Common_Axe becomes "Common_Axe" and is played. An unmapped ID produces an empty
	/// name, which StartAnimForPackedSprite discards.
	/// </summary>
	public static void LoadIcon(InventoryItem toLoad, PackedSprite icon)
	{
		string animToPlay = ConvertInventoryItemToAnimation(toLoad.ID);
		StartAnimForPackedSprite(animToPlay, icon);
	}
	
	/// <summary>
	/// Investigator version of the static pattern; INVALID plays "EmptyInvestigator".
	/// </summary>
	public static void LoadIcon(Investigator toLoad, PackedSprite icon)
	{
		string animToPlay = ConvertInvestigatorToAnimName(toLoad.ID);
		StartAnimForPackedSprite(animToPlay, icon);
	}
	
	/// <summary>
	/// Monster version of the static pattern.
	/// </summary>
	public static void LoadIcon(Monster toLoad, PackedSprite icon)
	{
		string animToPlay = ConvertMonsterToAnimName(toLoad.ID);
		StartAnimForPackedSprite(animToPlay, icon);
	}
	
	/// <summary>
	/// Die lock version; only Red, Green and Yellow produce an animation.
	/// </summary>
	public static void LoadIcon(Die.DieType lockType, PackedSprite icon)
	{
		string animToPlay = ConvertDieLockTypeToAnimName(lockType);
		StartAnimForPackedSprite(animToPlay, icon);
	}
	
	/// <summary>
	/// Notification version of the static pattern.
	/// </summary>
	public static void LoadIcon(GameNotification.GameNotificationType toLoad, PackedSprite icon)
	{
		string animToPlay = ConvertNotificationToAnimation(toLoad);
		StartAnimForPackedSprite(animToPlay, icon);
	}
	
	/// <summary>
	/// Ancient One version of the static pattern.
	/// </summary>
	public static void LoadIcon(AncientOne toLoad, PackedSprite icon)
	{
		string animToPlay = QuickIconView.ConvertAncientOneToAnimation(toLoad.ID);
		StartAnimForPackedSprite(animToPlay, icon);
	}
	
	/// <summary>
	/// Shows what the item does rather than the item itself, using
	/// ConvertInventoryEffectToAnimation. For example, Common_Whiskey plays "Sanity1" here, but
	/// LoadIcon plays "Common_Whiskey".
	/// </summary>
	public static void LoadEffectIconForInventory(InventoryItem toLoad, PackedSprite icon)
	{
		string animToPlay = ConvertInventoryEffectToAnimation(toLoad.ID);
		StartAnimForPackedSprite(animToPlay, icon);
	}
	
	/// <summary>
	/// Handles three die colors. Red gives "DieLock_Red". Any other DieType value logs a warning
	/// and returns string.Empty.
	/// </summary>
	public static string ConvertDieLockTypeToAnimName(Die.DieType toLoad)
	{
		switch(toLoad)
		{
		case Die.DieType.Red:
			return "DieLock_Red";	
		case Die.DieType.Green:
			return "DieLock_Green";
		case Die.DieType.Yellow:
			return "DieLock_Yellow";
		}
		
		Debug.LogWarning("QuickIconView.ConvertDieTypeToAnimName() - Unable to convert ID: " + toLoad + " to icon");
		return string.Empty;
	}
	
	/// <summary>
	/// INVALID is mapped on purpose to "EmptyInvestigator" rather than falling through to the
	/// warning. Several of these names are the same strings ConvertInventoryItemToAnimation returns
	/// for the matching Investigator_ items; for example, both give "Professor".
	/// </summary>
	public static string ConvertInvestigatorToAnimName(Investigator.InvestigatorID toLoad)
	{
		switch(toLoad)
		{
		case Investigator.InvestigatorID.INVALID:
			return "EmptyInvestigator";
		case Investigator.InvestigatorID.AUTHOR:
			return "Author";
		case Investigator.InvestigatorID.DILETTANTE:
			return "Dilettante";
		case Investigator.InvestigatorID.MAGICIAN:
			return "Magician";
		case Investigator.InvestigatorID.NUN:
			return "Nun";
		case Investigator.InvestigatorID.PRIVATE_EYE:
			return "PrivateEye";
		case Investigator.InvestigatorID.PROFESSOR:
			return "Professor";
		case Investigator.InvestigatorID.ARCHAEOLOGIST:
			return "Archaeologist";
		case Investigator.InvestigatorID.DOCTOR:
			return "Doctor";
		case Investigator.InvestigatorID.DRIFTER:
			return "Drifter";
		case Investigator.InvestigatorID.GANGSTER:
			return "Gangster";
		case Investigator.InvestigatorID.PHOTOGRAPHER:
			return "Photographer";
		case Investigator.InvestigatorID.PSYCHOLOGIST:
			return "Psychologist";
		case Investigator.InvestigatorID.RESEARCHER:
			return "Researcher";
		case Investigator.InvestigatorID.SALESMAN:
			return "Salesman";
		case Investigator.InvestigatorID.SCIENTIST:
			return "Scientist";
		case Investigator.InvestigatorID.STUDENT:
			return "Student";
		}
		
		Debug.LogWarning("QuickIconView.ConvertInvestigatorToAnimName() - Unable to convert ID: " + toLoad + " to icon");
		return string.Empty;
	}
	
	/// <summary>
	/// Builds the path from the "Investigators/" root, then a shape folder, then the investigator
	/// name. For example, (NUN, true) gives "Investigators/Round/Nun" and (DOCTOR, false) gives
	/// "Investigators/Square/Doctor".
	/// </summary>
	public static string ConvertInvestigatorToResourceName(Investigator.InvestigatorID toLoad, bool isRound)
	{
		string filePath = "Investigators/";
		
		// INVALID skips the shape folder entirely and gives "Investigators/Empty" whatever isRound
		// is.
		if(toLoad == Investigator.InvestigatorID.INVALID)
		{
			filePath += "Empty";
			return filePath;
		}
		
		// isRound only chooses the subfolder; the names after it are the same for both shapes.
		if(isRound)
		{
			filePath += "Round/";
		}
		else
		{
			filePath += "Square/";
		}
		
		switch(toLoad)
		{
		case Investigator.InvestigatorID.AUTHOR:
			filePath += "Author";
			break;
		case Investigator.InvestigatorID.DILETTANTE:
			filePath += "Dilettante";
			break;
		case Investigator.InvestigatorID.MAGICIAN:
			filePath += "Magician";
			break;
		case Investigator.InvestigatorID.NUN:
			filePath += "Nun";
			break;
		case Investigator.InvestigatorID.PRIVATE_EYE:
			filePath += "PrivateEye";
			break;
		case Investigator.InvestigatorID.PROFESSOR:
			filePath += "Professor";
			break;
		case Investigator.InvestigatorID.ARCHAEOLOGIST:
			filePath += "Archaeologist";
			break;
		case Investigator.InvestigatorID.DOCTOR:
			filePath += "Doctor";
			break;
		case Investigator.InvestigatorID.DRIFTER:
			filePath += "Drifter";
			break;
		case Investigator.InvestigatorID.GANGSTER:
			filePath += "Gangster";
			break;
		case Investigator.InvestigatorID.PHOTOGRAPHER:
			filePath += "Photographer";
			break;
		case Investigator.InvestigatorID.PSYCHOLOGIST:
			filePath += "Psychologist";
			break;
		case Investigator.InvestigatorID.RESEARCHER:
			filePath += "Researcher";
			break;
		case Investigator.InvestigatorID.SALESMAN:
			filePath += "Salesman";
			break;
		case Investigator.InvestigatorID.SCIENTIST:
			filePath += "Scientist";
			break;
		case Investigator.InvestigatorID.STUDENT:
			filePath += "Student";
			break;
		// An unlisted ID logs a warning and still returns the prefix built so far, for example
		// "Investigators/Round/", with no file name.
		default:
			Debug.LogWarning("QuickIconView.ConvertInvestigatorToResourceName() - Unable to convert ID: " + toLoad + " to icon");
			break;
		}
		
		return filePath;
	}

	/// <summary>
	/// Has no Round/Square split and no special case for INVALID. SCIENTIST gives
	/// "Investigators/Hero/Scientist", while INVALID falls to default, logs a warning and returns
	/// "Investigators/Hero/".
	/// </summary>
	public static string ConvertInvestigatorToHeroResourceName(Investigator.InvestigatorID toLoad)
	{
		string filePath = "Investigators/Hero/";
		
		switch(toLoad)
		{
		case Investigator.InvestigatorID.AUTHOR:
			filePath += "Author";
			break;
		case Investigator.InvestigatorID.DILETTANTE:
			filePath += "Dilettante";
			break;
		case Investigator.InvestigatorID.MAGICIAN:
			filePath += "Magician";
			break;
		case Investigator.InvestigatorID.NUN:
			filePath += "Nun";
			break;
		case Investigator.InvestigatorID.PRIVATE_EYE:
			filePath += "PrivateEye";
			break;
		case Investigator.InvestigatorID.PROFESSOR:
			filePath += "Professor";
			break;
		case Investigator.InvestigatorID.ARCHAEOLOGIST:
			filePath += "Archaeologist";
			break;
		case Investigator.InvestigatorID.DOCTOR:
			filePath += "Doctor";
			break;
		case Investigator.InvestigatorID.DRIFTER:
			filePath += "Drifter";
			break;
		case Investigator.InvestigatorID.GANGSTER:
			filePath += "Gangster";
			break;
		case Investigator.InvestigatorID.PHOTOGRAPHER:
			filePath += "Photographer";
			break;
		case Investigator.InvestigatorID.PSYCHOLOGIST:
			filePath += "Psychologist";
			break;
		case Investigator.InvestigatorID.RESEARCHER:
			filePath += "Researcher";
			break;
		case Investigator.InvestigatorID.SALESMAN:
			filePath += "Salesman";
			break;
		case Investigator.InvestigatorID.SCIENTIST:
			filePath += "Scientist";
			break;
		case Investigator.InvestigatorID.STUDENT:
			filePath += "Student";
			break;
		default:
			Debug.LogWarning("QuickIconView.ConvertInvestigatorToResourceName() - Unable to convert ID: " + toLoad + " to icon");
			break;
		}
		
		return filePath;
	}
	
	/// <summary>
	/// Returns the animation name for an Ancient One; Cthulhu gives "AO_Cthulhu". Unlisted IDs log
	/// a warning and return string.Empty.
	/// </summary>
	public static string ConvertAncientOneToAnimation(AncientOne.AncientOneID toLoad)
	{
		switch(toLoad)
		{
		case AncientOne.AncientOneID.Cthulhu:
			return "AO_Cthulhu";
		case AncientOne.AncientOneID.Ithaqua:
			return "AO_Ithaqua";
		case AncientOne.AncientOneID.Nyarlathotep:
			return "AO_Nyarlathotep";
		case AncientOne.AncientOneID.Azathoth:
			return "AO_Azathoth";
		case AncientOne.AncientOneID.Hastur:
			return "AO_Hastur";
		case AncientOne.AncientOneID.ShubNiggurath:
			return "AO_ShubNiggurath";
		case AncientOne.AncientOneID.Yig:
			return "Yig";
		case AncientOne.AncientOneID.YogSothoth:
			return "YogSothoth"; 
		}
		
		Debug.LogWarning("QuickIconView.ConvertAncientOneToAnimName() - Unable to convert ID: " + toLoad + " to icon");		
		return string.Empty;
	}

	/// <summary>
	/// Builds "AncientOnes/" plus the name; Hastur gives "AncientOnes/Hastur". There is no default
	/// branch, so an unlisted ID returns just "AncientOnes/" without a warning.
	/// </summary>
	public static string ConvertAncientOneToBGFilename(AncientOne.AncientOneID toLoad)
	{
		string filePath = "AncientOnes/";
		switch(toLoad)
		{
		case AncientOne.AncientOneID.Cthulhu:
			filePath += "Cthulhu";
			break;
		case AncientOne.AncientOneID.Nyarlathotep:
			filePath += "Nyarlathotep";
			break;
		case AncientOne.AncientOneID.Ithaqua:
			filePath += "Ithaqua";
			break;
		case AncientOne.AncientOneID.Azathoth:
			filePath += "Azathoth";
			break;
		case AncientOne.AncientOneID.Hastur:
			filePath += "Hastur";
			break;
		case AncientOne.AncientOneID.ShubNiggurath:
			filePath += "ShubNiggurath";
			break;
		case AncientOne.AncientOneID.Yig:
			filePath += "Yig";
			break;
		case AncientOne.AncientOneID.YogSothoth:
			filePath += "YogSothoth";
			break;
		}
		
		return filePath;
	}

	/// <summary>
	/// Same as ConvertAncientOneToBGFilename, but the prefix ends in "Circle_", so Yig gives
	/// "AncientOnes/Circle_Yig". An unlisted ID silently returns "AncientOnes/Circle_".
	/// </summary>
	public static string ConvertAncientOneToLargeCircleFilename(AncientOne.AncientOneID toLoad)
	{
		string filePath = "AncientOnes/Circle_";
		switch(toLoad)
		{
		case AncientOne.AncientOneID.Cthulhu:
			filePath += "Cthulhu";
			break;
		case AncientOne.AncientOneID.Nyarlathotep:
			filePath += "Nyarlathotep";
			break;
		case AncientOne.AncientOneID.Ithaqua:
			filePath += "Ithaqua";
			break;
		case AncientOne.AncientOneID.Azathoth:
			filePath += "Azathoth";
			break;
		case AncientOne.AncientOneID.Hastur:
			filePath += "Hastur";
			break;
		case AncientOne.AncientOneID.ShubNiggurath:
			filePath += "ShubNiggurath";
			break;
		case AncientOne.AncientOneID.Yig:
			filePath += "Yig";
			break;
		case AncientOne.AncientOneID.YogSothoth:
			filePath += "YogSothoth"; 
			break;
		}
		
		return filePath;
	}	
	
	/// <summary>
	/// Produces the bare location name shared by the background and icon path builders below. Many
	/// names drop a leading "The", so TheElderSign gives "ElderSign". YouBecomeThatWhichYouFearMost
	/// is renamed to "BecomeWhatYouFearMost". There is no default branch or warning, so an unlisted
	/// ID yields string.Empty.
	/// </summary>
	public static string ConvertLocationToResourceName(Location.LocationID toConvert)
	{
		// Starts empty, so each case's += gives exactly the case's name.
		string locationFile = string.Empty;
		
		switch(toConvert)
		{
			case Location.LocationID.Entrance:
				locationFile += "Entrance";
				break;
			case Location.LocationID.AdministrationOffice:
				locationFile += "AdministrationOffice";
				break;
			case Location.LocationID.AncientRelics:
				locationFile += "AncientRelics";
				break;
			case Location.LocationID.APeculiarSpecimen:
				locationFile += "APeculiarSpecimen";
				break;
			case Location.LocationID.Archives:
				locationFile += "Archives";
				break;
			case Location.LocationID.ATerribleDiscovery:
				locationFile += "ATerribleDiscovery";
				break;
			case Location.LocationID.YouBecomeThatWhichYouFearMost:
				locationFile += "BecomeWhatYouFearMost";
				break;
			case Location.LocationID.BloodOnTheFloor:
				locationFile += "BloodOnTheFloor";
				break;
			case Location.LocationID.Curator:
				locationFile += "Curator";
				break;
			case Location.LocationID.DidYouHearThat:
				locationFile += "DidYouHearThat";
				break;
			case Location.LocationID.DontFallAsleep:
				locationFile += "DontFallAsleep";
				break;
			case Location.LocationID.TheElderSign:
				locationFile += "ElderSign";
				break;
			case Location.LocationID.ForgottenKnowledge:
				locationFile += "ForgottenKnowledge";
				break;
			case Location.LocationID.GalaInTheGreatHall:
				locationFile += "GalaInTheGreatHall";
				break;
			case Location.LocationID.GateToElsewhere:
				locationFile += "GateToElsewhere";
				break;
			case Location.LocationID.TheGiftShop:
				locationFile += "GiftShop";
				break;
			case Location.LocationID.TheGraveyard:
				locationFile += "Graveyard";
				break;
			case Location.LocationID.TheGuidedTour:
				locationFile += "GuidedTour";
				break;
			case Location.LocationID.TheHallOfTheDead:
				locationFile += "HallOfTheDead";
				break;
			case Location.LocationID.HallwayOnFire:
				locationFile += "HallwayOnFire";
				break;
			case Location.LocationID.HauntedByAShadowyFigure:
				locationFile += "HauntedByAShadowyFigure";
				break;
			case Location.LocationID.TheHedgeMaze:
				locationFile += "HedgeMaze";
				break;
			case Location.LocationID.HiddenPassage:
				locationFile += "HiddenPassage";
				break;
			case Location.LocationID.HorribleVisions:
				locationFile += "HorribleVisions";
				break;
			case Location.LocationID.TheKeyToBeyond:
				locationFile += "KeyToBeyond";
				break;
			case Location.LocationID.KoiPond:
				locationFile += "KoiPond";
				break;
			case Location.LocationID.LateNightBreakIn:
				locationFile += "LateNightBreakIn";
				break;
			case Location.LocationID.LightsOut:
				locationFile += "LightsOut";
				break;
			case Location.LocationID.TheLoadingDock:
				locationFile += "LoadingDock";
				break;
			case Location.LocationID.MedusaExhibit:
				locationFile += "MedusaExhibit";
				break;
			case Location.LocationID.TheMissingRecords:
				locationFile += "MissingRecords";
				break;
			case Location.LocationID.MysteriousTome:
				locationFile += "MysteriousTome";
				break;
			case Location.LocationID.PleaseDoNotTouchTheExhibits:
				locationFile += "PleaseDoNotTouchTheExhibits";
				break;
			case Location.LocationID.PublicLavatory:
				locationFile += "PublicLavatory";
				break;
			case Location.LocationID.RemainsOfTheHighPriest:
				locationFile += "RemainsOfTheHighPriest";
				break;
			case Location.LocationID.RiotInTheStreets:
				locationFile += "RiotInTheStreets";
				break;
			case Location.LocationID.ASecretGathering:
				locationFile += "SecretGathering";
				break;
			case Location.LocationID.SecurityOffice:
				locationFile += "SecurityOffice";
				break;
			case Location.LocationID.SomethingHasBrokenFree:
				locationFile += "SomethingHasBrokenFree";
				break;
			case Location.LocationID.StayAwayFromTheWindows:
				locationFile += "StayAwayFromTheWindows";
				break;
			case Location.LocationID.StorageCloset:
				locationFile += "StorageCloset";
				break;
			case Location.LocationID.TempestInATeapot:
				locationFile += "TempestInATeapot";
				break;
			case Location.LocationID.TheresSomethingInTheBasement:
				locationFile += "TheresSomethingInTheBasement";
				break;
			case Location.LocationID.TransportedByMagic:
				locationFile += "TransportedByMagic";
				break;
			case Location.LocationID.UnnaturalHabitat:
				locationFile += "UnnaturalHabitat";
				break;
			case Location.LocationID.VerminInThePipes:
				locationFile += "VerminInThePipes";
				break;
			case Location.LocationID.WeNeedToFindHelp:
				locationFile += "WeNeedToFindHelp";
				break;
			case Location.LocationID.WhenNightFalls:
				locationFile += "WhenNightFalls";
				break;
			case Location.LocationID.TheWritingOnTheWall:
				locationFile += "WritingOnTheWall";
				break;
			case Location.LocationID.TheAbyss:
				locationFile += "Abyss";
				break;
			case Location.LocationID.AnotherDimension:
				locationFile += "AnotherDimension";
				break;
			case Location.LocationID.CityOfTheGreatRace:
				locationFile += "CityOfTheGreatRace";
				break;
			case Location.LocationID.TheDreamlands:
				locationFile += "Dreamlands";
				break;
			case Location.LocationID.GreatHallOfCeleano:
				locationFile += "GreatHallOfCeleano";
				break;
			case Location.LocationID.PlateauOfLeng:
				locationFile += "PlateauOfLeng";
				break;
			case Location.LocationID.Rlyeh:
				locationFile += "Rlyeh";
				break;
			case Location.LocationID.Yuggoth:
				locationFile += "Yuggoth";
				break;
		
		}
			
		return locationFile;
	}
	
	/// <summary>
	/// Prefixes the bare name with "LocationBGs/": TheGraveyard gives "LocationBGs/Graveyard". An
	/// unmapped location gives just "LocationBGs/".
	/// </summary>
	public static string ConvertLocationToResourceBGPath(Location.LocationID toLoad)
	{
		string filePath = "LocationBGs/";
		string locationFile = ConvertLocationToResourceName(toLoad);
		filePath += locationFile;
		
		return filePath;
	}

	/// <summary>
	/// Same as the background path, but under "LocationIcons/"; KoiPond gives
	/// "LocationIcons/KoiPond".
	/// </summary>
	public static string ConvertLocationToResourceIconPath(Location.LocationID toLoad)
	{
		string filePath = "LocationIcons/";
		string locationFile = ConvertLocationToResourceName(toLoad);
		filePath += locationFile;

		return filePath;
	}	
	
	/// <summary>
	/// Every listed monster gets a "Monster_" prefix, but the suffix doesn't always follow the enum
	/// name. DARK_PHAROAH gives "Monster_Pharoah" and BLOATED_WOMAN gives "Monster_BloatedLady".
	/// Unlisted IDs log a warning and return string.Empty.
	/// </summary>
	public static string ConvertMonsterToAnimName(Monster.MonsterID toLoad)
	{
		switch(toLoad)
		{
		case Monster.MonsterID.BLACK_MAN:
			return "Monster_BlackMan";
		case Monster.MonsterID.BLOATED_WOMAN:
			return "Monster_BloatedLady";
		case Monster.MonsterID.BLOODY_TONGUE:
			return "Monster_BloodyTongue";
		case Monster.MonsterID.BYAKHEE:
			return "Monster_Byakhee";
		case Monster.MonsterID.CHTHONIAN:
			return "Monster_Chthonian";
		case Monster.MonsterID.CULTIST:
			return "Monster_Cultist";
		case Monster.MonsterID.DARK_PHAROAH:
			return "Monster_Pharoah";
		case Monster.MonsterID.DARK_YOUNG:
			return "Monster_DarkYoung";
		case Monster.MonsterID.DIMENSIONAL_SHAMBLER:
			return "Monster_DimensionalShambler";
		case Monster.MonsterID.ELDER_THING:
			return "Monster_ElderThing";
		case Monster.MonsterID.FIRE_VAMPIRE:
			return "Monster_FireVampire";
		case Monster.MonsterID.FLYING_POLYP:
			return "Monster_FlyingPolyp";
		case Monster.MonsterID.GHOST:
			return "Monster_Ghost";
		case Monster.MonsterID.GHOUL:
			return "Monster_Ghoul";
		case Monster.MonsterID.HAUNTER_DARK:
			return "Monster_HaunterOfTheDark";
		case Monster.MonsterID.HIGH_PRIEST:
			return "Monster_HighPriest";
		case Monster.MonsterID.HOUND_TINDALOS:
			return "Monster_HoundOfTindalos";
		case Monster.MonsterID.MANIAC:
			return "Monster_Maniac";
		case Monster.MonsterID.MIGO:
			return "Monster_Migo";
		case Monster.MonsterID.SHOGGOTH:
			return "Monster_Shoggoth";
		case Monster.MonsterID.VAMPIRE:
			return "Monster_Vampire";
		case Monster.MonsterID.WARLOCK:
			return "Monster_Warlock";
		case Monster.MonsterID.WITCH:
			return "Monster_Witch";
		case Monster.MonsterID.ZOMBIE:
			return "Monster_Zombie";
		}
		
		Debug.LogWarning("QuickIconView.ConvertMonsterToAnimName() - Unable to convert ID: " + toLoad + " to icon");		
		return string.Empty;
	}
	
	/// <summary>
	/// Maps an item to an animation for its game effect, so many items share one result. Every item
	/// in the 38Revolver-to-LuckyCigarette group gives "AddYellow". Items with no case, such as the
	/// Investigator_ entries, log a warning and return string.Empty.
	/// </summary>
	public static string ConvertInventoryEffectToAnimation(InventoryItem.InventoryID toConvert)
	{
		switch(toConvert)
		{
		// A Clue's effect is shown as "Reroll". Its picture elsewhere is "ClueToken".
		case InventoryItem.InventoryID.Clue:
			return "Reroll"; 
		case InventoryItem.InventoryID.Spell_BindMonster:
		case InventoryItem.InventoryID.Unique_FluteOfTheOuterGods:
			return "DefeatMonster";
		case InventoryItem.InventoryID.Spell_CloudMemory:
			return "SanityMax";
		case InventoryItem.InventoryID.Spell_Heal:
			return "StaminaMax";
		case InventoryItem.InventoryID.Common_Whiskey:
			return "Sanity1";
		case InventoryItem.InventoryID.Common_Food:
			return "Stamina1";
		case InventoryItem.InventoryID.Common_Shotgun:
			return "DieToPeril";
		case InventoryItem.InventoryID.Unique_BlueWatcherOfThePyramid:
			return "DieToLore";
		case InventoryItem.InventoryID.Common_38Revolver:
		case InventoryItem.InventoryID.Common_45Automatic:
		case InventoryItem.InventoryID.Common_Axe:
		case InventoryItem.InventoryID.Common_OldJournal:
		case InventoryItem.InventoryID.Common_Knife:
		case InventoryItem.InventoryID.Common_Lantern:
		case InventoryItem.InventoryID.Common_LuckyCigarette:
			return "AddYellow";
		case InventoryItem.InventoryID.Common_Dynamite:
		case InventoryItem.InventoryID.Unique_AlienStatue:
		case InventoryItem.InventoryID.Unique_BookOfDzyan:
		case InventoryItem.InventoryID.Unique_CultesDesGoules:
		case InventoryItem.InventoryID.Unique_LampOfAlhazred:
		case InventoryItem.InventoryID.Unique_NamelessCults:
		case InventoryItem.InventoryID.Unique_RubyOfRlyeh:
		case InventoryItem.InventoryID.Unique_TheKingInYellow:
			return "AddRed";
		case InventoryItem.InventoryID.Unique_Necronomicon:
			return "AddRedClue";
		case InventoryItem.InventoryID.Unique_HealingStone:
			return "SanityStaminaMax";
		case InventoryItem.InventoryID.Common_TommyGun:
		case InventoryItem.InventoryID.Unique_SwordOfGlory:
			return "AddRedYellow";
		// Spells are split by effect. DreadCurseOfAzathoth alone gives "SpellLock2", and the six
		// grouped further down give "SpellLock1".
		case InventoryItem.InventoryID.Spell_VoiceOfRa:
			return "DieToAny";
		case InventoryItem.InventoryID.Spell_FindGate:
			return "GateOpens";
		case InventoryItem.InventoryID.Spell_DreadCurseOfAzathoth:
			return "SpellLock2";
		case InventoryItem.InventoryID.Spell_EnchantWeapon:
		case InventoryItem.InventoryID.Spell_FleshWard:
		case InventoryItem.InventoryID.Spell_MistsOfReleh:
		case InventoryItem.InventoryID.Spell_RedSignOfShuddeMell:
		case InventoryItem.InventoryID.Spell_Shrivelling:
		case InventoryItem.InventoryID.Spell_Wither:
			return "SpellLock1";
		}
		
		Debug.LogWarning("QuickIconView.ConvertInventoryEffectToAnimation() - Unable to Convert InventoryID: " + toConvert + " to icon)");
		return string.Empty;
	}
	
	/// <summary>
	/// Maps every item ID listed here to its own picture animation; most names keep the enum
	/// spelling. Some are shortened: Common_LuckyCigarette gives "Common_Cigarette",
	/// Spell_RedSignOfShuddeMell gives "Spell_RedSign", and Clue gives "ClueToken". Unlisted IDs
	/// log a warning and return string.Empty.
	/// </summary>
	public static string ConvertInventoryItemToAnimation(InventoryItem.InventoryID toConvert)
	{
		switch(toConvert)
		{
		case InventoryItem.InventoryID.Investigator_Professor:
			return "Professor";
		case InventoryItem.InventoryID.Investigator_Photographer:
			return "Photographer";
		case InventoryItem.InventoryID.Investigator_Gangster:
			return "Gangster";
		case InventoryItem.InventoryID.Investigator_Doctor:
			return "Doctor";
		case InventoryItem.InventoryID.Investigator_Psychologist:
			return "Psychologist";
		case InventoryItem.InventoryID.Investigator_PrivateEye:
			return "PrivateEye";
		case InventoryItem.InventoryID.Investigator_Researcher:
			return "Researcher";
		case InventoryItem.InventoryID.Clue:
			return "ClueToken";
		case InventoryItem.InventoryID.Common_38Revolver:
			return "Common_38Revolver";
		case InventoryItem.InventoryID.Common_45Automatic:
			return "Common_45Automatic";
		case InventoryItem.InventoryID.Common_Axe:
			return "Common_Axe";
		case InventoryItem.InventoryID.Common_Dynamite:
			return "Common_Dynamite";
		case InventoryItem.InventoryID.Common_Food:
			return "Common_Food";
		case InventoryItem.InventoryID.Common_OldJournal:
			return "Common_OldJournal";
		case InventoryItem.InventoryID.Common_Knife:
			return "Common_Knife";
		case InventoryItem.InventoryID.Common_Lantern:
			return "Common_Lantern";
		case InventoryItem.InventoryID.Common_LuckyCigarette:
			return "Common_Cigarette";
		case InventoryItem.InventoryID.Common_Shotgun:
			return "Common_Shotgun";
		case InventoryItem.InventoryID.Common_TommyGun:
			return "Common_TommyGun";
		case InventoryItem.InventoryID.Common_Whiskey:
			return "Common_Whiskey";
		case InventoryItem.InventoryID.Unique_AlienStatue:
			return "Unique_AlienStatue";
		case InventoryItem.InventoryID.Unique_BlueWatcherOfThePyramid:
			return "Unique_BlueWatcher";
		case InventoryItem.InventoryID.Unique_BookOfDzyan:
			return "Unique_BookOfDzyan";
		case InventoryItem.InventoryID.Unique_CultesDesGoules:
			return "Unique_CultesDesGoules";
		case InventoryItem.InventoryID.Unique_FluteOfTheOuterGods:
			return "Unique_FluteOfTheOuterGods";
		case InventoryItem.InventoryID.Unique_HealingStone:
			return "Unique_HealingStone";
		case InventoryItem.InventoryID.Unique_LampOfAlhazred:
			return "Unique_LampOfAlhazred";
		case InventoryItem.InventoryID.Unique_NamelessCults:
			return "Unique_NamelessCults";
		case InventoryItem.InventoryID.Unique_Necronomicon:
			return "Unique_Necronomicon";
		case InventoryItem.InventoryID.Unique_RubyOfRlyeh:
			return "Unique_RubyOfRlyeh";
		case InventoryItem.InventoryID.Unique_SwordOfGlory:
			return "Unique_SwordOfGlory";
		case InventoryItem.InventoryID.Unique_TheKingInYellow:
			return "Unique_KingInYellow";
		case InventoryItem.InventoryID.Spell_BindMonster:
			return "Spell_BindMonster";
		case InventoryItem.InventoryID.Spell_CloudMemory:
			return "Spell_CloudMemory";
		case InventoryItem.InventoryID.Spell_DreadCurseOfAzathoth:
			return "Spell_DreadCurse";
		case InventoryItem.InventoryID.Spell_EnchantWeapon:
			return "Spell_EnchantWeapon";
		case InventoryItem.InventoryID.Spell_FindGate:
			return "Spell_FindGate";
		case InventoryItem.InventoryID.Spell_FleshWard:
			return "Spell_FleshWard";
		case InventoryItem.InventoryID.Spell_Heal:
			return "Spell_Heal";
		case InventoryItem.InventoryID.Spell_MistsOfReleh:
			return "Spell_MistsOfReleh";
		case InventoryItem.InventoryID.Spell_RedSignOfShuddeMell:
			return "Spell_RedSign";
		case InventoryItem.InventoryID.Spell_Shrivelling:
			return "Spell_Shrivelling";
		case InventoryItem.InventoryID.Spell_VoiceOfRa:
			return "Spell_VoiceOfRa";
		case InventoryItem.InventoryID.Spell_Wither:
			return "Spell_Wither";
		}
		
		Debug.LogWarning("ActionIconView.ConvertInventoryItemToAnimation() - Unable to convert ID: " + toConvert + " to icon");
		return string.Empty;
	}
	
	/// <summary>
	/// Maps a notification type to its icon animation, and several types share a result. "Terror"
	/// is returned both for the Gangster and Professor abilities and for TerrorEffect. ClueCurrent
	/// gives "ClueToken", the same name ConvertInventoryItemToAnimation uses for Clue.
	/// </summary>
	public static string ConvertNotificationToAnimation(GameNotification.GameNotificationType type)
	{
		switch(type)
		{
		// The Current, CurrentFull and All variants of stamina all show the same "Stamina" icon;
		// the sanity group below works the same way.
		case GameNotification.GameNotificationType.StaminaCurrentFull:
		case GameNotification.GameNotificationType.StaminaCurrent:
		case GameNotification.GameNotificationType.StaminaAll:
			return "Stamina";
		case GameNotification.GameNotificationType.SanityCurrentFull:
		case GameNotification.GameNotificationType.SanityCurrent:
		case GameNotification.GameNotificationType.SanityAll:
			return "Sanity";
		case GameNotification.GameNotificationType.Doom:
			return "Doom";
		case GameNotification.GameNotificationType.ClockAdvance:
			return "ClockAdvance";
		case GameNotification.GameNotificationType.ElderSign:
			return "ElderSign";
		case GameNotification.GameNotificationType.ClueCurrent:
			return "ClueToken";
		case GameNotification.GameNotificationType.SpellLock:
			return "LockSpell";
		// The die-result changes, the Researcher ability and ClueUse all share the "Any" icon.
		case GameNotification.GameNotificationType.ResultToAny:
		case GameNotification.GameNotificationType.ResultToLore:
		case GameNotification.GameNotificationType.ResultToPeril:
		case GameNotification.GameNotificationType.InvestigatorAbility_Researcher:
		case GameNotification.GameNotificationType.ClueUse:
			return "Any";
		case GameNotification.GameNotificationType.InvestigatorAbility_Gangster:
		case GameNotification.GameNotificationType.InvestigatorAbility_Professor:
			return "Terror";
		case GameNotification.GameNotificationType.InvestigatorAbility_Photographer:
			return "Investigation";
		case GameNotification.GameNotificationType.TrophyCurrent:
		case GameNotification.GameNotificationType.TrophyAll:
			return "Trophy";
		case GameNotification.GameNotificationType.Midnight:
			return "Midnight";
		case GameNotification.GameNotificationType.TerrorEffect:
			return "Terror";
		case GameNotification.GameNotificationType.GateOpens:
			return "GateOpens";
		case GameNotification.GameNotificationType.Monster:
			return "MonsterAppears";
		}
		
		// An unlisted type logs a warning and returns string.Empty, which the static LoadIcon
		// overload then skips.
		Debug.LogWarning("QuickIconView.ConvertNotificationToAnimation() - Unable to convert notification type: " + type + " to icon");
		return string.Empty;
	}
}
