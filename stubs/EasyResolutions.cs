// Replacement for the EasyResolutions scene picker: this build holds one variant of each scene, so
// the picker gives back the scene that was asked for.
namespace EasyResolutions
{
    public enum SceneMode
    {
        Fill
    }

    public static class SceneResolutionPicker
    {
        public static string PickResolution(string sceneName, SceneMode mode)
        {
            return sceneName;
        }
    }
}
