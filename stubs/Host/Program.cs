// Stand-in for the Navisworks application: opens MODEL into the active document, finds the plug-in
// class in NaviSetPull.dll by its [Plugin] attribute, creates it and runs COMMAND_ID.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Navisworks.Api;
using Autodesk.Navisworks.Api.Plugins;

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: Host.exe MODEL COMMAND_ID");
            return 2;
        }
        if (!Application.ActiveDocument.TryOpenFile(args[0]))
        {
            Console.Error.WriteLine("cannot open model " + args[0]);
            return 1;
        }
        Assembly plugins = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NaviSetPull.dll"));
        Type type = plugins.GetTypes().First(t => t.IsDefined(typeof(PluginAttribute), false));
        var plugin = (CommandHandlerPlugin)Activator.CreateInstance(type);
        return plugin.ExecuteCommand(args[1]);
    }
}
