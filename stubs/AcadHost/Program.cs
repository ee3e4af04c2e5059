// Stand-in for AutoCAD: opens the sheet set files named on its command line in the Sheet Set Manager,
// then runs the plug-in's commands, typed at its prompt, by their names.
using System;
using System.Reflection;
using ACSMCOMPONENTS18Lib;
using Autodesk.AutoCAD.Runtime;

namespace AcadHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            AcSmSheetSetMgrClass manager = new AcSmSheetSetMgrClass();
            foreach (string fileName in args)
            {
                manager.OpenDatabase(fileName);
            }

            Console.Write("Command: ");
            string name;
            while ((name = Console.ReadLine()) != null)
            {
                if (name.Trim().Length > 0)
                {
                    RunCommand(name.Trim());
                }
                Console.Write("Command: ");
            }
        }

        /// <summary>
        /// Run the plug-in's command of that name on a new instance of its class
        /// </summary>
        public static void RunCommand(string name)
        {
            foreach (Type type in typeof(AcSmSheetSetMgrClass).Assembly.GetTypes())
            {
                foreach (MethodInfo method in type.GetMethods())
                {
                    CommandMethodAttribute command = method.GetCustomAttribute<CommandMethodAttribute>();
                    if (command != null && string.Equals(command.GlobalName, name, StringComparison.OrdinalIgnoreCase))
                    {
                        // This stub makes a new instance for every run, whereas AutoCAD keeps one
                        // instance per document for instance commands.
                        method.Invoke(Activator.CreateInstance(type), null);
                        return;
                    }
                }
            }
            Console.WriteLine("Unknown command: \"" + name + "\".");
        }
    }
}
