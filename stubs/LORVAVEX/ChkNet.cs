// Stand-in for the maker's framework (CoreFoundation CHK_NET / Chk_Net: projects of Projects.sys,
// installed satellites) and for its licence server (MinetraLicenseService, CLS_LicenseServiceProxy),
// which here always refuses: it knows no project and is never active.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using static LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects
{
    /// <summary>A project: where its eBook (system), Estuder and Pass databases are.</summary>
    public class CLS_ProjectInfo
    {
        public int Id { get; set; }
        public int IdSerial { get; set; }
        public string ConfigurationName { get; set; }
        public string LicenseSerial { get; set; }
        public string LicenseObjectId { get; set; }
        public string EbookServer { get; set; }
        public string EbookDatabase { get; set; }
        public string EbookUser { get; set; }
        public string EbookPassword { get; set; }
        public string EstuderServer { get; set; }
        public string EstuderDatabase { get; set; }
        public string EstuderUser { get; set; }
        public string EstuderPassword { get; set; }
        public string PasswordServer { get; set; }
        public string PasswordDatabase { get; set; }
        public string PasswordUser { get; set; }
        public string PasswordPassword { get; set; }
    }

    public class CLS_SatelliteInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}

namespace LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer
{
    /// <summary>The projects of Projects.sys (XML list of CLS_ProjectInfo) beside the program.</summary>
    public class CLS_Project
    {
        public static string ProjectsFile => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Projects.sys");

        public List<CLS_ProjectInfo> DeserializeProjects()
        {
            if (!File.Exists(ProjectsFile)) return new List<CLS_ProjectInfo>();
            using (var stream = File.OpenRead(ProjectsFile))
                return (List<CLS_ProjectInfo>)new XmlSerializer(typeof(List<CLS_ProjectInfo>)).Deserialize(stream);
        }

        /// <summary>The project with that id, null when Projects.sys has none.</summary>
        public CLS_ProjectInfo GetProjectFromSys(int id)
        {
            return DeserializeProjects().Find(p => p.Id == id);
        }
    }

    /// <summary>The modules installed in the project (DBSATELITES of the eBook database).</summary>
    public class CLS_SatelliteBAL
    {
        /// <summary>The installed module of that name, null when it is not installed.</summary>
        public CLS_SatelliteInfo GetSatellite(string name)
        {
            var table = SqlHelper.Table(CONFIG.SystemConnectionString, "SELECT ID, NAME, DESCRIPTION FROM DBSATELITES WHERE NAME = @n", "@n", name);
            if (table.Rows.Count == 0) return null;
            return new CLS_SatelliteInfo
            {
                Id = Convert.ToInt32(table.Rows[0]["ID"]),
                Name = Convert.ToString(table.Rows[0]["NAME"]),
                Description = Convert.ToString(table.Rows[0]["DESCRIPTION"]),
            };
        }

        /// <summary>Marks the module as installed (its installer's run).</summary>
        internal static void Register(string name, string description)
        {
            SqlHelper.NonQuery(CONFIG.SystemConnectionString,
                "IF NOT EXISTS (SELECT 1 FROM DBSATELITES WHERE NAME = @n) INSERT INTO DBSATELITES (NAME, DESCRIPTION, FHA_ALTA) VALUES (@n, @d, GETDATE())",
                "@n", name, "@d", description);
        }
    }

    /// <summary>Stand-in for the licence server's client: it is never active and knows no project.</summary>
    public class CLS_LicenseServiceProxy
    {
        public bool LicenseServiceActive()
        {
            return false;
        }

        public CLS_ProjectInfo GetProject(int id)
        {
            return null;
        }
    }
}

namespace LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService
{
    public class AuthSoapHd
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    /// <summary>A project as the licence server describes it.</summary>
    public class Project
    {
        public int Id { get; set; }
        public string ConfigurationName { get; set; }
        public string LicenseObjectId { get; set; }
        public string EstuderDatabsase { get; set; }
        public string EstuderServer { get; set; }
        public string EstuderUser { get; set; }
        public string EstuderPassword { get; set; }
        public string EbookDatabase { get; set; }
        public string EbookServer { get; set; }
        public string EbookUser { get; set; }
        public string EbookPassword { get; set; }
        public string PasswordDatabase { get; set; }
        public string PasswordServer { get; set; }
        public string PasswordUser { get; set; }
        public string PasswordPassword { get; set; }
    }

    /// <summary>Stand-in for the licence web service: it refuses every request (no project).</summary>
    public class Service : IDisposable
    {
        public AuthSoapHd AuthSoapHdValue { get; set; }

        public Project GetProject(int id)
        {
            return null;
        }

        public void Dispose()
        {
        }
    }
}

// Namespaces the project's files import without using a type of them.
namespace LORVAVEX.MINETRA.CoreFoundation.CHK_NET.BusinessLayer { internal static class NamespaceMarker { } }
namespace LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects.BlackLists { internal static class NamespaceMarker { } }
namespace LORVAVEX.MINETRA.CoreFoundation.Errors { internal static class NamespaceMarker { } }
namespace LORVAVEX.MINETRA.CoreFoundation.DataAccess { internal static class NamespaceMarker { } }
namespace LORVAVEX.MINETRA.CoreFoundation.Common { internal static class NamespaceMarker { } }
namespace LORVAVEX.MINETRA.CoreFoundation.eBook.Properties { internal static class NamespaceMarker { } }
namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.Helpers { internal static class NamespaceMarker { } }
namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.Factories { internal static class NamespaceMarker { } }
namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.Controller { internal static class NamespaceMarker { } }
namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.States { internal static class NamespaceMarker { } }
namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.Factories { internal static class NamespaceMarker { } }
namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.Interfaces { internal static class NamespaceMarker { } }
namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks.FactoryObjects { internal static class NamespaceMarker { } }
