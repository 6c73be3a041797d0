// Stand-in for UnityEngine.Networking: src only names the namespace (PayPanel's using), so it holds
// a single empty type.
namespace UnityEngine.Networking
{
    public class UnityWebRequest { }
}
