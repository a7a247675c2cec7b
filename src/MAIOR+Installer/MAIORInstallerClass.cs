/*
 * Registered through RunInstaller(true) so installer tools run this class, it does its work in
 * Commit after the base commit. The check for the asterisk extensions_custom.conf under C:\cygroot
 * picks the branch. When it exists, the GUI+ shortcut goes into the all-users Startup folder and
 * two videophone shortcuts are removed. When all three asterisk custom config files exist, they
 * are overwritten from the program folder. Message boxes report each step, and Dispose releases
 * the container made in the constructor.
 */
using System;
using System.Configuration.Install;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace MAIORInstaller
{
    [RunInstaller(true)]
    public class MAIORInstallerClass : Installer
    {
        private IContainer components;

        //Creates the installer class
        public MAIORInstallerClass()
        {

            InitializeComponent();

        }

        // Put the GUI+ link into the startup folder, remove the old videophone links and replace the asterisk configuration
        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);
            if (File.Exists(@"C:\cygroot\asterisk\etc\extensions_custom.conf"))
            {
                MessageBox.Show("Divus dir found");
                // Overwrite is true, so an existing Startup shortcut is replaced; an exception
                // here leaves Commit before the deletions and the config copy.
                File.Copy(@"C:\Program Files\CYLADEX\GUI+\GUI+.lnk", @"C:\Documents and Settings\All Users\Start Menu\Programs\Startup\GUI+.lnk", true);
                MessageBox.Show("VideoPhone link copied");
                // Each delete has its own try so one failure doesn't skip the other; File.Delete
                // raises no error for a missing file, so these catches only swallow other errors.
                try
                {
                    File.Delete(@"C:\Documents and Settings\All Users\Start Menu\Programs\Startup\DIVUS Videophone.lnk");
                    MessageBox.Show("DIVUS Videophone.lnk deleted");
                }
                catch (Exception)
                {
                }
                try
                {
                    File.Delete(@"C:\Documents and Settings\All Users\Start Menu\Programs\Startup\Videophone Starting.lnk");
                    MessageBox.Show("Videophone Starting.lnk deleted");
                }
                catch (Exception)
                {
                }
            }
            else
            {
                MessageBox.Show("No Maior");
            }
            // The three config files are replaced together only when all exist, so a partial set
            // is left untouched.
            if (File.Exists(@"C:\cygroot\asterisk\etc\extensions_custom.conf") && File.Exists(@"C:\cygroot\asterisk\etc\iax_custom.conf") && File.Exists(@"C:\cygroot\asterisk\etc\sip_custom.conf"))
            {
                File.Copy(@"C:\Program Files\CYLADEX\GUI+\extensions_custom.conf", @"C:\cygroot\asterisk\etc\extensions_custom.conf", true);
                File.Copy(@"C:\Program Files\CYLADEX\GUI+\iax_custom.conf", @"C:\cygroot\asterisk\etc\iax_custom.conf", true);
                File.Copy(@"C:\Program Files\CYLADEX\GUI+\sip_custom.conf", @"C:\cygroot\asterisk\etc\sip_custom.conf", true);
            }
        }

        //Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {

            // Only an explicit Dispose call releases the components container, and not a finalizer
            // call.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        //Required method for Designer support - do not modify
        //the contents of this method with the code editor.
        private void InitializeComponent()
        {
            components = new Container();
        }
        #endregion Component Designer generated code
    }
}
