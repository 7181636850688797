/*
 * Replaces an installed executable with a newly downloaded one and records the new version, driven
 * entirely by positional command-line arguments. When the form loads, it lists the arguments and
 * kills every process named by args[0] until none remain. It then deletes the old exe in folder
 * args[1], moves args[2] into its place and writes version values under an HKCU key and an HKLM
 * key. Finally it starts the new exe and exits. Each step is logged to the list box, and any
 * exception shows one message box and exits.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SimulationObjectSiemensS7_PLC_UpdateStep
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Holds the constructor's arguments. Form1_Load reads them by index, up to index 7. A
        /// shorter array throws IndexOutOfRangeException when a missing index is reached, and the
        /// catch handles it.
        /// </summary>
        private string[] args = null;

        public Form1(string[] ARGS)
        {
            args = ARGS;
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                lb.Items.Add("Аргументы запуска Update:");

                for (int i = 0; i < args.Length; i++)
                {
                    lb.Items.Add(args[i]);
                }

                lb.Items.Add("----------");

                lb.Items.Add("Начинаю завершение старого процесса!");
                lb.Items.Add(args[0]);
                lb.Items.Add("Если он ещё запущен");
                lb.Items.Add("----------");

                // Repeats the lookup until no process named args[0] remains. The name carries no
                // ".exe", which is added when the path is built below.
                while (Process.GetProcessesByName(args[0]).Length != 0)
                {
                    Process[] MyProcs = Process.GetProcessesByName(args[0]);
                    for (int i=0; i<MyProcs.Length; i++)
                    {
                        MyProcs[i].Kill();
                    }
                }

                lb.Items.Add("Процесс удалился(закрылся)!");
                lb.Items.Add("----------");

                // For example, args[0] "App" and args[1] "C:\Prog" give "C:\Prog\App.exe".
                string executableName = args[1] + "\\" + args[0] + ".exe";
                lb.Items.Add("Запуск удаления старого ехе-шника!");
                // A missing or locked downloaded file throws here, while the old file still stands.
                File.OpenRead(args[2]).Close();
                if (File.Exists(executableName) == true)
                    File.Delete(executableName);
                lb.Items.Add("Старый ехе-шник удален!");
                lb.Items.Add("----------");

                lb.Items.Add("Копирую новый ехе-к с AppData в ProgramFiles");
                // File.Move throws if the destination exists, so the old file has to be deleted
                // first. The move also removes the file from args[2].
                File.Move(args[2], args[1] + "\\" + args[0] + ".exe");
                lb.Items.Add("Новый ехе-к скопирован в ProgramFiles");
                lb.Items.Add("----------");

                lb.Items.Add("Правим версию в реестре");
                RegistryKey RegCU = Microsoft.Win32.Registry.CurrentUser;
                // This read-only open only tests whether the key exists. The key is then closed
                // and reopened with write access.
                if ((RegCU = RegCU.OpenSubKey(args[4])) == null)
                {
                    MessageBox.Show("Версию в реестре изменить не удалось!!!!!!");
                    lb.Items.Add("Исправить версию в реестре не удалось");
                }
                else
                {
                    RegCU.Close();
                    RegCU = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(args[4],
                           RegistryKeyPermissionCheck.ReadWriteSubTree,
                           System.Security.AccessControl.RegistryRights.FullControl);
                    // Only an existing "Ver" value is overwritten with args[3]. A missing value is
                    // reported and not created.
                    if (RegCU.GetValue("Ver") == null)
                    {
                        MessageBox.Show("Версию в реестре изменить не удалось!!!!!!");
                        lb.Items.Add("Исправить версию в реестре не удалось");
                    }
                    else
                    {
                        RegCU.SetValue("Ver", args[3]);
                        lb.Items.Add("Версию в реестре исправили");
                    }
                    RegCU.Close();
                }
                lb.Items.Add("----------");

                lb.Items.Add("Правим версию в установки и удаллении программ в реестре");
                RegistryKey RegLM = Microsoft.Win32.Registry.LocalMachine;
                // The uninstall key path is args[5] and args[6] joined by a single space.
                string key = args[5] + " " + args[6];
                if ((RegLM = RegLM.OpenSubKey(key)) == null)
                {
                    MessageBox.Show("Версию в реестре изменить не удалось!!!!!!");
                    lb.Items.Add("Исправить версию в реестре не удалось");
                }
                else
                {
                    RegLM.Close();
                    RegLM = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key,
                           RegistryKeyPermissionCheck.ReadWriteSubTree,
                           System.Security.AccessControl.RegistryRights.FullControl);
                    // Each of the two values is updated only if it already exists. They are
                    // checked independently, so one can succeed while the other is reported as
                    // failed.
                    if (RegLM.GetValue("DisplayVersion") == null)
                    {
                        MessageBox.Show("DisplayVersion Uninstall в реестре изменить не удалось!!!!!!");
                        lb.Items.Add("Исправить DisplayVersion Uninstall в реестре не удалось");
                    }
                    else
                    {
                        RegLM.SetValue("DisplayVersion", args[7]);
                        lb.Items.Add("DisplayVersion Uninstall в реестре исправили");
                    }

                    if (RegLM.GetValue("DisplayName") == null)
                    {
                        MessageBox.Show("DisplayName Uninstall в реестре изменить не удалось!!!!!!");
                        lb.Items.Add("Исправить DisplayName Uninstall в реестре не удалось");
                    }
                    else
                    {
                        // DisplayName becomes the process name, a space and the new version, so
                        // "App" and "2.1" give "App 2.1".
                        RegLM.SetValue("DisplayName", args[0] + " " + args[7]);
                        lb.Items.Add("DisplayName Uninstall в реестре исправили");
                    }
                    RegLM.Close();
                }
                lb.Items.Add("----------");

                lb.Items.Add("Запускаю новый ехе-к");
                // Starts the moved file from the same path where the old exe was deleted.
                Process.Start(args[1] + "\\" + args[0] + ".exe");
                lb.Items.Add("Новый ехе-к запущен");

                // Exits after success, as the catch does after failure, so the updater window
                // never stays open.
                Application.Exit();
            }
            catch
            {
                MessageBox.Show("В процессе обновления возникло исключение");
                Application.Exit();
            }
        }
    }
}
