/*---------------------------------------------*/
//场地状态名
/*---------------------------------------------*/
public enum FieldState
{
    /// <summary>
    /// States are matched by name: GridEvent compares against FieldIdle.ToString().
    /// </summary>
    FieldIdle,
    FieldCleaning,
    FieldMoving,
    FieldOver,
    FieldUseProp,
}
