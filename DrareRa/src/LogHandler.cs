namespace DrareRa
{
}
