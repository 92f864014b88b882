/*
 * Registers plugin commands with the command pool and records element types, optionally tied to a
 * stereotype, as openable in an element window.
 */
using RenmeNia.API.icw2meta;
using static RenmeNia.API.srv.LicenseServer;
using RenmeNia.Util.Public;
using RenmeNia.Util.Server;
using System;
using System.Collections.Generic;

using ServerUtil = RenmeNia.Util.Server.ServerUtil;

namespace RenmeNia.ApplicationFramework.Public
{
	public static class GUIRegistration
	{
		public static void AddCommands(List<ExtCommand> pluginCmds)
		{
			CommandPool.RegisterPluginCommands(pluginCmds);
		}

        public static void AddOpenableType(Type t, MMStereotype stereotype = null)
        {
           // No stereotype maps to stereotype id 0.
           AddOpenableType(t, stereotype != null ? stereotype.ClientId : 0);
        }
        public static void AddOpenableType(Type t, int stereoID)
        {
            // Each openable type is registered with an empty license list.
            ServerUtil.AddInfo(new ElementInfo(t, stereoID, ElementEditorType.ElementWindow, new List<License>()));
        }
    }
}
