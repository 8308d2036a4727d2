namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The keys of the instrument's hand-held unit: the ear keys and the F3 key.
    /// </summary>
    public interface ITitanButtons
    {
        /// <summary>Sets the text the F3 key shows.</summary>
        TitanF3Text F3Text { set; }

        /// <summary>Raised when an ear key selects another ear.</summary>
        event TitanButtonEarChangedDelegate TitanButtonEarChanged;

        /// <summary>Raised when the F3 key goes down or up, with the text it showed.</summary>
        event TitanF3ButtonPushedDelegate TitanF3ButtonPushed;
    }
}
