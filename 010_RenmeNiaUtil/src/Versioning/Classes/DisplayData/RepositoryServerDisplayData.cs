/*
 * Presents one repository server for display: names, address, port, process data and a localized
 * status. Every property reads the server again on each get. `State` turns the server's status
 * flags into text lines, and `HintMsg` reports a name-resolution error when the server has no IP
 * address. The two `Visibility` properties collapse their rows when the matching text is empty.
 */
using RenmeNia.API.srv;
using System;
using System.Text;
using System.Windows;

namespace RenmeNia.Util.Versioning.Classes.DisplayData
{
    public class RepositoryServerDisplayData
    {
        private readonly RepositoryServer _rep;

        public string Name => _rep.Name;

        public string InoPrj => _rep.InoPrj;
        public string InoPrjUuid => _rep.InoPrjUuid;
        public string RelRepositoryPath => _rep.RelRepositoryPath;
        public string HostName => _rep.FullQualifiedHostName;
        public string IpAdr => _rep.IpAdr;
        public string State => RepositoryStatus();
        public Visibility StateVisibility => !string.IsNullOrEmpty(State) ? Visibility.Visible : Visibility.Collapsed;

        public string HintMsg
        {
            get
            {
                // Only when no IP address is known does this try to resolve the host name. The
                // resolved result is discarded; only the exception message is shown. This lookup
                // runs on every get, and `HintVisibility` triggers it again.
                if (_rep.IpAdr == null)
                {
                    try
                    {
                        RenmeNia.API.util.SystemUtils.GetIPAddress(_rep.HostName, false, true);
                    }
                    catch (Exception ex)
                    {
                        return ex.Message;
                    }
                }
                return null;
            }
        }
        public Visibility HintVisibility => !string.IsNullOrEmpty(HintMsg) ? Visibility.Visible : Visibility.Collapsed;

        public string Port
        {
            get
            {
                // A differing connection port is shown in brackets, for example "8080 (9090)", and
                // `PortLabel` marks that case as "(Proxy)".
                if (_rep.Port != _rep.Connection.Port)
                    return string.Format("{0} ({1})", _rep.Port, _rep.Connection.Port);
                return string.Format("{0}", _rep.Port);
            }
        }

        public string PortLabel
        {
            get
            {
                if (_rep.Port != _rep.Connection.Port)
                    return Nls.NlsDlg.Port + " (Proxy):";
                return  Nls.NlsDlg.Port + ":";
            }
        }

        public string Pid => _rep.Pid.ToString();
        public string UserName => _rep.UserName;
        public string InoHost => _rep.LicenseServer.InoHost.InoHostStr;
        public string Version => _rep.Version.VersionStr;
        public bool IsSingleSignOn => _rep.IsSingleSignOn;

        public RepositoryServerDisplayData(RepositoryServer rep)
        {
            _rep = rep;
        }

        /// <summary>
        /// Each set flag adds one localized line, in the fixed order below, no matter which other
        /// flags are set. With UPDATE and MODEL_LOAD set, the result is the update line followed by
        /// the load line. With no listed flag set, the result is an empty string and
        /// `StateVisibility` collapses. Any exception yields null.
        /// </summary>
        private string RepositoryStatus()
        {
            try
            {
                ServerStatus status = _rep.Status;
                StringBuilder statusStr = new StringBuilder();

                if (status.HasFlag(ServerStatus.UPDATE))
                    statusStr.AppendLine(Nls.NlsDlg.ServerStatusUpdate);
                if (status.HasFlag(ServerStatus.DATABASE_RECOVER))
                    statusStr.AppendLine(Nls.NlsDlg.ServerStatusRecover);
                if (status.HasFlag(ServerStatus.MODEL_LOAD))
                    statusStr.AppendLine(Nls.NlsDlg.ServerStatusLoad);
                if (status.HasFlag(ServerStatus.MODEL_SHUTDOWN))
                    statusStr.AppendLine(Nls.NlsDlg.ServerStatusShutdown);
                if (status.HasFlag(ServerStatus.MODEL_DATABASE_LOCK_READ))
                    statusStr.AppendLine(Nls.NlsDlg.ServerStatusReadOnly);
                if (status.HasFlag(ServerStatus.MODEL_DATABASE_LOCK_READ_WRITE))
                    statusStr.AppendLine(Nls.NlsDlg.ServerStatusLocked);
                if (status.HasFlag(ServerStatus.COMPANY))
                    statusStr.AppendLine(Nls.NlsDlg.ServerStatusCompany);
                if (status.HasFlag(ServerStatus.USER_DISABLED))
                    statusStr.AppendLine(Nls.NlsDlg.ServerStatusUserDisabled);
                if (status.HasFlag(ServerStatus.PRINT_SVG_DISABLED))
                    statusStr.AppendLine(Nls.NlsDlg.ServerStatusPrintSvgDisabled);
                if (status.HasFlag(ServerStatus.GUEST_DISABLED))
                    statusStr.AppendLine(Nls.NlsDlg.ServerStatusGuestDisabled);

                // `AppendLine` leaves a newline after the last entry, so it is trimmed here.
                return statusStr.ToString().TrimEnd('\r', '\n');
            }
            catch
            {
                return null;
            }
        }
    }
}
