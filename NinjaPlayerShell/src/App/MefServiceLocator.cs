/*
 * Adapts a MEF CompositionContainer to the CommonServiceLocator base class, so that a lookup by
 * type and a lookup by name both end in the one query that GetExports builds.
 */
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;

namespace NinjaPlayerShell.App
{
    /// <summary>
    /// The service locator over the MEF container. A key is a contract name alone, since views
    /// export themselves under names of their own (e.g. "LoginButtonView").
    /// </summary>
    class MefServiceLocator : ServiceLocatorImplBase
    {
        readonly CompositionContainer _container;

        public MefServiceLocator(CompositionContainer container)
        {
            _container = container;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            // Takes the first match, or null when there is none, since the import allows zero or
            // more matches.
            return GetExports(serviceType, key).FirstOrDefault()?.Value;
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            // Select is lazy, so each export's Value, and any part creation behind it, happens
            // only as the result is enumerated.
            return GetExports(serviceType, null).Select(p => p.Value);
        }

        IEnumerable<Export> GetExports(Type serviceType, string key)
        {
            // With no key, both the contract name and the type identity come from the type. With a
            // key, the name alone must match and no type identity is required, so an export under
            // that name is found whatever its type.
            var definition = new ContractBasedImportDefinition(
                key ?? AttributedModelServices.GetContractName(serviceType),
                key == null ? AttributedModelServices.GetTypeIdentity(serviceType) : null,
                null, ImportCardinality.ZeroOrMore, false, false, CreationPolicy.Any);
            return _container.GetExports(definition);
        }
    }
}
