// Stands in for the China Mobile billing SDK (CmBillingAndroid). A plain stand-in that never
// bills: there is no device or billing service here; every payment answers unpaid unless a
// test's own call has marked the next one paid.
using System;

public class CmBillingAndroid
{
    private static CmBillingAndroid instance;

    public static CmBillingAndroid Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CmBillingAndroid();
            }
            return instance;
        }
    }

    private bool nextPaid;

    /// <summary>
    /// For tests only: the next payment answers paid.
    /// </summary>
    public void SetNextPaidForTest()
    {
        nextPaid = true;
    }

    /// <summary>
    /// Asks to pay for a billing code; answers unpaid (no billing service here).
    /// </summary>
    public void Pay(string payCode, Action<bool> onResult)
    {
        bool paid = nextPaid;
        nextPaid = false;
        onResult(paid);
    }

    /// <summary>
    /// The SDK's exit path; nothing to do without a device.
    /// </summary>
    public void Exit()
    {
    }

    /// <summary>
    /// The SDK's exit dialog; nothing to do without a device.
    /// </summary>
    public void ExitWithUI()
    {
    }
}
