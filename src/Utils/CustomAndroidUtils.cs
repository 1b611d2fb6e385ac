/*
 * A single static flag, isMysteryBoxActive, which stays false until code sets it.
 */
namespace Zenmetor.ContractKiller3
{
	public static class CustomAndroidUtils
	{
		public static bool isMysteryBoxActive;
	}
}
