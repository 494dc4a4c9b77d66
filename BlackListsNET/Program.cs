/*
 * Starts the program from the host menu's arguments. It fills the global CONFIG from the first
 * stored project, sets the current user from the first argument, and runs the menu option named by
 * the third argument.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.DataAccess;
using static LORVAVEX.PROCNASA.GLOBAL;
using BlackListsNET.Classes;

namespace BlackListsNET
{
    /// <summary>
    /// BlackListsNET.exe USER PASS CODE [params…], as the host menu starts it ("&amp;USR &amp;PASS BLAx").
    /// The connections come from the first project of Projects.sys; sign-in is the host's.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // First throws InvalidOperationException when no project is stored.
            var project = new CLS_Project().DeserializeProjects().First();
            CONFIG.ProjectName = project.ConfigurationName;
            CONFIG.ProjectCode = project.Id.ToString();
            CONFIG.SystemConnectionString = SqlHelper.BuildSQLConnectionString(project.EbookServer, project.EbookUser, project.EbookPassword, project.EbookDatabase);
            CONFIG.EstuderConnectionString = SqlHelper.BuildSQLConnectionString(project.EstuderServer, project.EstuderUser, project.EstuderPassword, project.EstuderDatabase);
            CONFIG.PassConnectionString = SqlHelper.BuildSQLConnectionString(project.PasswordServer, project.PasswordUser, project.PasswordPassword, project.PasswordDatabase);
            // The legacy names map across as SIST to Estuder, PASS to Password and BOOK to Ebook.
            CONFIG.CONN_STRING_SIST = CONFIG.EstuderConnectionString;
            CONFIG.CONN_STRING_PASS = CONFIG.PassConnectionString;
            CONFIG.CONN_STRING_BOOK = CONFIG.SystemConnectionString;
            CONFIG.CLAVE_SISTEMA = Properties.Resources.ProgramName;
            gUsuario = new CLS_UsuarioInfo { Login = args[0], Iniciales = args[0] };

            var option = new CLS_MenuOptions(args[2]);
            // Arguments after the code become the option's parameters: "u p BLA1 x y" gives ["x",
            // "y"]. With only three arguments the list is null, not empty.
            option.ParameterList = args.Length > 3 ? args.Skip(3).ToList() : null;
            option.PerformOption();
        }
    }
}
