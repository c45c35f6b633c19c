class SynchDataSet
{
}
