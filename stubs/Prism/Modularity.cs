// Stand-in for Prism (Prism.Modularity and Prism.Mef.Modularity): module contract and its MEF export.
using System;
using System.ComponentModel.Composition;
using Prism.Modularity;

namespace Prism.Modularity
{
    /// <summary>A module the application initialises at start.</summary>
    public interface IModule
    {
        /// <summary>Sets the module up.</summary>
        void Initialize();
    }
}

namespace Prism.Mef.Modularity
{
    /// <summary>Exports a class as an <see cref="IModule"/>.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ModuleExportAttribute : ExportAttribute
    {
        /// <summary>Exports <paramref name="moduleType"/> as a module.</summary>
        public ModuleExportAttribute(Type moduleType)
            : base(typeof(IModule))
        {
            ModuleType = moduleType;
        }

        /// <summary>The module's type.</summary>
        public Type ModuleType { get; }
    }
}
