// Stand-in for the host's data assembly TorneTec.Hbc.Data, which no registry serves.
// It holds only the types that ProjectApplicationAdapter.cs names; none of their members is called.
namespace TorneTec.Hbc.Data
{
    public class Access
    {
    }

    public interface IObjectBase
    {
    }
}
