/*
 * Declares payment callbacks: setup from login parameters, plus success and failure reports.
 */
using UnityEngine;
/// <summary>
/// 接入支付接口
/// </summary>
public interface IPaySDKInterface
{
    void PayInit(LoginParams param);
    void PaySuccess();
    void PayFailed(string msg);
}
