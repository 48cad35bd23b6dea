/// <summary>
/// UIMainMenuController.ShowNotEnoughResourcesPanel stores this in its typeNotEnough field.
/// </summary>
public enum TypeNotEnough
{
    Coin
}
