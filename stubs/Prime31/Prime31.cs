// Stand-in for the Prime31 plugins' namespace: src only has "using Prime31;" (SettingsController, TipPopup, UnlockLevelPopup) and uses no Prime31 type, so this one empty type just makes the namespace exist.
namespace Prime31
{
	public static class Prime31Namespace
	{
	}
}
