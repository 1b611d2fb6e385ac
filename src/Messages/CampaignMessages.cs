/*
 * Two messages for the campaign briefing side panel: one carries the panel when it is shown, the
 * other signals that it was hidden. Each Send calls the current subscribers in the order they
 * subscribed.
 */
namespace Zenmetor.ContractKiller3
{
	public class MessageBriefingSidePanelShowed : Message<MessageBriefingSidePanelShowed.ISubscriber>
	{
		public new interface ISubscriber : Message.ISubscriber
		{
			void OnBriefingSidePanelShowed(CampaignScreenSidePanel panel);
		}

		public void Send(CampaignScreenSidePanel panel)
		{
			Notify(s => s.OnBriefingSidePanelShowed(panel));
		}
	}

	public class MessageBriefingSidePanelHided : Message<MessageBriefingSidePanelHided.ISubscriber>
	{
		public new interface ISubscriber : Message.ISubscriber
		{
			void OnBriefingSidePanelHided();
		}

		public void Send()
		{
			Notify(s => s.OnBriefingSidePanelHided());
		}
	}
}
