// Stand-ins for two Unity namespaces that the scripts name only in using lines: one empty class each
// makes the namespace exist.
namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
    }
}

namespace UnityEngine.Advertisements
{
    public class Advertisement
    {
    }
}
