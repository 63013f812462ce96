# Stand-in for the SILA app script: the launcher only checks that it exists.
