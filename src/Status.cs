/// <summary>
/// Lists the main-menu actions a Menu button can carry in its btn field.
/// </summary>
public enum Status { select_car, Rate, More, Facebook, Start, Back_Mainmenu, Back_selectlevel, Select_scene, city_envirnment, highway_envirnment, Share }
