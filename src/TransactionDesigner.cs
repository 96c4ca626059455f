/*
 * Gives a Transaction component design-time support: a smart-tag action list over the designed
 * component and one "Test Connection" verb. The verb connects, reports success in a message box,
 * then disconnects. If a TransactionException is thrown, an error box shows its message, SQL error
 * text and database code instead. Components that are not a Transaction are ignored.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
namespace Sybase.DataWindow
{
   internal class TransactionDesigner : ComponentDesigner
   {
       public TransactionDesigner()
            : base()
        {
        }
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                DesignerActionListCollection ret = new DesignerActionListCollection();
                // The action list gets the designed component itself, so its actions work on the
                // same instance as this designer.
                ret.Add(new TransactionActionList(this.Component));
                return ret;
            }
        }
        public override DesignerVerbCollection Verbs
        {
            get 
            {
                DesignerVerb[] verbs = new DesignerVerb[1];
                verbs[0] = new DesignerVerb("Test Connection", new EventHandler(OnTestConnection));
                return new DesignerVerbCollection(verbs);
            }
        }
        private void OnTestConnection(object sender, EventArgs e)
        {
            Transaction transaction = base.Component as Transaction;
            if (null != transaction)
            {
                try
                {

                    // If Connect throws, neither the success box nor Disconnect runs. Only
                    // TransactionException is caught, so other exceptions pass out of the verb
                    // handler.
                    transaction.Connect();
                    System.Windows.Forms.MessageBox.Show("Connection Successful", "Test Connection", System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Information);
                    transaction.Disconnect();
                }
                catch (TransactionException ex)
                {
                    // Puts the exception message, SQL error text and database code each on its own
                    // line.
                    System.Text.StringBuilder errMessage = new System.Text.StringBuilder();
                    errMessage.Append(ex.Message);
                    errMessage.Append("\r\n");
                    errMessage.Append("SQL Error Message: ");
                    errMessage.Append(ex.SqlErrorText);
                    errMessage.Append("\r\n");
                    errMessage.Append("DB Error Code: ");
                    errMessage.Append(ex.SqlDbCode.ToString());
                    System.Windows.Forms.MessageBox.Show(errMessage.ToString(), "Test Connection", System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }
    }
}
