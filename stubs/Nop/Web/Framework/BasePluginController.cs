// Stand-in for the shop host: the base of a plug-in's controllers.
using Microsoft.AspNetCore.Mvc;

namespace Nop.Web.Framework.Controllers
{
    /// <summary> Base controller of plug-ins </summary>
    public abstract class BasePluginController : Controller
    {
    }
}
