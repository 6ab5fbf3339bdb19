// SDK 支付回调带回的充值商品信息
public class ZenPayInfo
{
}
