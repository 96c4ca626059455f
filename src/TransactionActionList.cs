using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Sybase.DataWindow
{
	/// <summary>
	/// Provides a shortcut 'Configure' option for the Transaction control in Microsoft Visual Studio.
	/// </summary>
    internal class TransactionActionList:DesignerActionList
	{
		private Transaction _transaction;

		public TransactionActionList(IComponent component):base(component)
		{
			if (component != null)
				_transaction = component as Transaction;
		}

        #region DesignerActionItemCollection

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();

            return items;
        }
        #endregion
	}
}
