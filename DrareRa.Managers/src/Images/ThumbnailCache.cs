namespace DrareRa.Managers.Images
{
}
