/// <summary>
/// Index into DialogBox_Cabin.expressionSprites; 0 is a face, since unset entries read as 0.
/// </summary>
public enum ExpressionType
{
	Ricky_Happy = 0,
	Ricky_Talk,
	Ricky_Depress,
	Captain_Happy,
	Captain_Talk,
	Captain_Depress,
	ChiefEngineer_Happy,
	ChiefEngineer_Talk,
	ChiefEngineer_Depress,
	Electrical_Engineer_Talk01,
	Electrical_Engineer_Talk02,
	Girlfriend_Happy,
	Girlfriend_Sad,
	PSC_Happy,
	PSC_Depress
}
