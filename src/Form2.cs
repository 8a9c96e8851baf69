using System.Windows.Forms;

namespace SAMPCACDiag
{
    public partial class Form2 : Form
    {
        public Form2(string[,] results)
        {
            InitializeComponent();
            // Row 0 holds a check's name and row 1 its result, one column a check.
            for (var i = 0; i < results.GetLength(1); i++)
                listView1.Items.Add(new ListViewItem(new[] { results[0, i], results[1, i] }));
        }
    }
}
