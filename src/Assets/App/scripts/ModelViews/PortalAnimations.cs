// Indexes of the portal sprite's animations (DiceActionView.imagePortal)
public enum PortalAnimations
{
	Display = 0,
	Detonation
};
