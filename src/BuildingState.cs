/// <summary>
/// The life state of a building; BuildingBase.SelAnimtion picks the clip for each.
/// </summary>
public enum BuildingState
{
    Puting,     //放置中，尚未确认建造
    Building,   //已建造（正常状态）
    Moving,     //移动中
    Destroyed,  //被摧毁
}
