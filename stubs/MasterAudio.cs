// Stand-in for DarkTonic.MasterAudio (headless): the namespace is only imported by src.
namespace DarkTonic.MasterAudio
{
    internal static class MasterAudioNamespace
    {
    }
}
