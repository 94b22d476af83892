namespace ValneTix.UI.Forms
{
    partial class AssignAPFStripsForm
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.ComboBox cbStrips16;
        private System.Windows.Forms.TextBox txtTime16;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbStrips8;
        private System.Windows.Forms.TextBox txtTime8;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbStrips9to16_1;
        private System.Windows.Forms.TextBox txtTime9to16_1;
        private System.Windows.Forms.ComboBox cbStrips9to16_2;
        private System.Windows.Forms.TextBox txtTime9to16_2;
        private System.Windows.Forms.ComboBox cbStrips9to16_3;
        private System.Windows.Forms.TextBox txtTime9to16_3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cbStrips5to8_2;
        private System.Windows.Forms.TextBox txtTime5to8_2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cbStrips5to8_1;
        private System.Windows.Forms.TextBox txtTime5to8_1;
        private System.Windows.Forms.ComboBox cbStripsBronze;
        private System.Windows.Forms.TextBox txtTimeBronze;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox cbStripsSemis;
        private System.Windows.Forms.TextBox txtTimeSemis;
        private System.Windows.Forms.ComboBox cbStripsGold;
        private System.Windows.Forms.TextBox txtTimeGold;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Panel panel16;
    }
}
