/*
 * Test window for the NLP parser. Every edit of the text box re-tokenises the whole text, lists
 * the refined tokens, and shows the task that TaskFromString builds from the same text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CoolControls;
using BellaTra.Services;

namespace BellaTra
{
    public partial class frmTestNLP : Form
    {
        NLP naturallanguageparser = new NLP();

        public frmTestNLP()
        {
            InitializeComponent();
        }

        private void frmTestNLP_Load(object sender, EventArgs e)
        {
        }

        private void txtDate_TextChanged(object sender, EventArgs e)
        {
            lbList.Items.Clear();
            List<NLP.WordChunk> tokens = naturallanguageparser.TokensFromString(txtDate.Text).ToList();
            // The list is passed by ref, so the items shown are whatever RefineTokens leaves in
            // it.
            naturallanguageparser.RefineTokens(ref tokens);
            lbList.Items.AddRange(tokens.Select((s) =>
            {
                return s.ToString();
            }).ToArray());
            Model.Task t = (Model.Task)naturallanguageparser.TaskFromString(txtDate.Text);
            lblInterpreted.Text = "Interpreted as: " + t.ToString();
        }

        private static bool ValidateTests(bool[] Tests)
        {
            // Returns false at the first failed test; an empty array counts as passing.
            foreach (bool t in Tests)
                if (!t)
                    return false;
            return true;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
    }
}
