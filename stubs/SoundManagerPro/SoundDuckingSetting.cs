// Stand-in for Sound Manager Pro's SoundDuckingSetting (antilunchbox): whether a sound lowers the music while it plays.
public enum SoundDuckingSetting
{
	DoNotDuck
}
