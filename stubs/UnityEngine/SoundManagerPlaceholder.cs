// Stand-in for the Unity engine: a placeholder for DigitalRuby.SoundManagerNamespace. Not Unity's code; written from the game's callers.
// The namespace belongs to an outside sound asset that was not shipped with the scripts. Six scripts import it
// (LeonardBHuge, ManIn11, ManInCamp2, ManInCamp3, ManInRoom11, ManRoom11BehindWindow) but call nothing from it,
// so this one empty type only lets their using directives compile.
namespace DigitalRuby.SoundManagerNamespace
{
    /// <summary>Placeholder for the outside sound asset; nothing of it is called.</summary>
    public static class SoundManagerPlaceholder
    {
    }
}
