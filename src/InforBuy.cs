/// <summary>
/// The item chosen in the shop: its kind (see ManagerShop), its index in that kind's table, its
/// price and its build time in seconds.
/// </summary>
public struct InforBuy
{
    public int idKind;
    public int idIdentification;
    public int coin;
    public int timeBuild;
}
