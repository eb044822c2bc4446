using System;
using System.Drawing;
using System.Windows.Forms;

namespace CloudToolkitN6.Example
{
    /// <summary>
    /// A form with an icon, holding the library's controls as a program would place them.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Form form = new Form { Text = "CloudToolkitN6 example", Icon = SystemIcons.Information, BackColor = Color.White, ClientSize = new Size(240, 120) };
            form.Controls.Add(new OriginalIconHolder { Location = new Point(20, 27) });
            form.Controls.Add(new AnimatedButton { Location = new Point(110, 27), Size = new Size(100, 65), Icon = form.Icon.ToBitmap() });
            Application.Run(form);
        }
    }
}
