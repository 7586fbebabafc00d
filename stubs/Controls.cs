// Stand-in for the Ramco VirtualWorks runtime's assemblies (Ramco.VW.RT.Web.Controls), which no
// registry serves: the callouts only name the type.
namespace Ramco.VW.RT.Web.Controls
{
    public interface IControl
    {
    }
}
