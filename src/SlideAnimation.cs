/// <summary>
/// Screen edge a panel slides in from or out to; none means the panel does not slide.
/// </summary>
public enum SlideAnimation {
	none,
	top,
	down,
	left,
	right
}
