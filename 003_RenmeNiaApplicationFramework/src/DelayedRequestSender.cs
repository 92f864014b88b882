/*
 * Sends one request to a dock site about 200 ms later on the dispatcher thread, using a
 * DispatcherTimer that stops itself on its first tick.
 */
using System;
using System.Windows.Threading;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.ApplicationFramework.ContentManager.Intern;

namespace RenmeNia.ApplicationFramework
{
	internal class DelayedRequestSender
	{
		InternalModelDockSite	_site;
		Request					_req;

		internal DelayedRequestSender(InternalModelDockSite site, Request req)
		{
			_site		= site;
			_req		= req;
		}

		internal
		void Start()
		{
			DispatcherTimer dt					= new DispatcherTimer();
							dt.Interval			= TimeSpan.FromMilliseconds(200);
							dt.Tick				+= SendDelayedRequestTimerCb;
							dt.Start();
		}

		void SendDelayedRequestTimerCb(object sender, EventArgs e)
		{
			DispatcherTimer dt					= (DispatcherTimer)sender;
							// Stopping before sending keeps later ticks from sending the request
							// again.
							dt.Stop();
							_site.SendRequest(_req);
		}
	}
}
