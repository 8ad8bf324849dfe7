// Stand-in for the Navisworks plug-in API: the attributes the host reads and the command handler base.
using System;

namespace Autodesk.Navisworks.Api.Plugins
{
    [AttributeUsage(AttributeTargets.Class)]
    public class PluginAttribute : Attribute
    {
        /// <summary>
        /// Both arguments are dropped in this stub, while Navisworks keeps them to identify the
        /// plug-in.
        /// </summary>
        public PluginAttribute(string name, string developerId) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RibbonLayoutAttribute : Attribute
    {
        public RibbonLayoutAttribute(string resourceName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RibbonTabAttribute : Attribute
    {
        public RibbonTabAttribute(string id) { }
        public string DisplayName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class CommandAttribute : Attribute
    {
        public CommandAttribute(string id) { }
        public string DisplayName { get; set; }
        public string ToolTip { get; set; }
        public string LargeIcon { get; set; }
    }

    public abstract class CommandHandlerPlugin
    {
        public abstract int ExecuteCommand(string commandId, params string[] parameters);
    }
}
