/*
 * Shows one store item. Select resolves the item, sets the top board title, deactivates every
 * content panel and activates the first panel that accepts the item.
 */
using System.Collections.Generic;
using Zenmetor.ContractKiller3.Model;

namespace Zenmetor.ContractKiller3
{
	public class StoreScreen : BaseScreen
	{
		public List<StoreScreenContent> Contents;

		private string _categoryId;

		public void Init(string categoryId, bool flag)
		{
			_categoryId = categoryId;
		}

		public void Select(string itemId)
		{
			Reference reference = Env.play.reference;
			StoreItemRef item = reference.Get<StoreItemRef>(itemId);
			if (item == null)
			{
				// Used when itemId is not a reference id: takes the first store item whose item id
				// matches and whose category equals the one stored by Init.
				item = reference.GetAll<StoreItemRef>().Find(s => s.Get_item_id() == itemId && s.Get_category_id() == _categoryId);
			}
			ScreensManager.Instance.TopBoard.SetTitle(item.lid);
			Contents.ForEach(c => c.Deactivate());
			StoreScreenContent content = Contents.Find(c => c.IsForStoreItem(item));
			if (content != null)
			{
				content.Activate(item);
			}
		}

		protected override void OnDeactivate()
		{
			base.OnDeactivate();
			Contents.ForEach(c => c.Deactivate());
		}
	}
}
